using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using System.Globalization;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell.Flavor;
using Microsoft.VisualStudio;

namespace IBM.Data.Tools.Debugger
{
  /// <summary>
  /// Menu command that adds or removes this package's project subtype on the single C# or Visual
  /// Basic project selected in the development environment.
  /// </summary>
  class EnableDB2SQLDebuggingCommand : OleMenuCommand
  {
    /// <summary>
    /// Only projects whose type GUID is in s_flavorableProjectTypes can take the subtype; every
    /// other project hides the command.
    /// </summary>
    static EnableDB2SQLDebuggingCommand()
    {
      s_flavorableProjectTypes = new List<Guid>();
      s_subtypeEnabledProjectVariableName = "IBMUnifiedDebugger";
      s_ourFlavorGuid = new Guid("0d86f5d8-5db6-40bf-8bbd-844f30599e35");

      Guid csharp = new Guid("FAE04EC0-301F-11d3-BF4B-00C04F79EFBC");
      Guid vbasic = new Guid("F184B08F-C81C-45f6-A57F-5ABD9991F28F");

      // Add the C#/VB Project Types to the approved list of flavorable project templates.
      s_flavorableProjectTypes.Add(csharp);
      s_flavorableProjectTypes.Add(vbasic);
    }

    public EnableDB2SQLDebuggingCommand(CommandID id)
        : base(OnClick, (sender, args) => { }, OnCommandStatus, id)
    {
    }

    /// <summary>
    /// Starts hidden and disabled, so any early return or failed check leaves the command
    /// unavailable.
    /// </summary>
    private static void OnCommandStatus(object sender, EventArgs args)
    {
      OleMenuCommand command = sender as OleMenuCommand;
      if (command == null)
      {
        return;
      }

      // Visibility is reset on every status query because the selection may have changed since the
      // last one.
      command.Visible = false;
      command.Enabled = false;

      // Obtain the currently selected project from IVsMonitorSelection.
      IVsHierarchy targetHierarchy = null;
      IntPtr currentHierarchy = IntPtr.Zero, currentSelectionContainer = IntPtr.Zero;

      IVsMonitorSelection monitorSelection = DebuggerPackage.s_Instance.GetService<IVsMonitorSelection>();
      if (monitorSelection == null)
      {
        throw new InvalidOperationException();
      }

      // GetCurrentSelection hands back counted COM pointers, so the finally block must release
      // both of them even when a check returns early.
      try
      {
        uint selid;
        IVsMultiItemSelect multiSelectItem = null;
        ErrorHandler.ThrowOnFailure(
                monitorSelection.GetCurrentSelection(out currentHierarchy, out selid, out multiSelectItem, out currentSelectionContainer));

        // make sure the hierarchy is valid and represents a single item selection
        if (selid != VSConstants.VSITEMID_NIL
            && currentHierarchy != IntPtr.Zero
            && selid != VSConstants.VSITEMID_SELECTION)
        {
          // A multi-item selection or an empty selection is skipped, so the command only ever acts
          // on one hierarchy.
          targetHierarchy = Marshal.GetObjectForIUnknown(currentHierarchy) as IVsHierarchy;

          // Check if hierarchy is flavorable.
          if (false == IsFlavorable(targetHierarchy))
            return;

          command.Visible = true;
          command.Enabled = true;

          // Check if the hierarchy has our flavor.
          command.Text = ResourceIDs.EnableDB2SQLDebuggingCommandCaption;
          // The caption shows the remove text when the project is already flavored and the enable
          // text otherwise.
          if (IsFlavored(targetHierarchy))
          {
            command.Text = ResourceIDs.RemoveDB2SQLDebuggingCommandCaption;
          }
        }
      }
      finally
      {
        if (currentHierarchy != IntPtr.Zero)
        {
          Marshal.Release(currentHierarchy);
          currentHierarchy = IntPtr.Zero;
        }

        if (currentSelectionContainer != IntPtr.Zero)
        {
          Marshal.Release(currentSelectionContainer);
          currentSelectionContainer = IntPtr.Zero;
        }
      }
    }

    /// <summary>
    /// Toggles the subtype on the selected project; the user is asked to confirm before anything
    /// changes.
    /// </summary>
    private static void OnClick(object sender, EventArgs args)
    {
      // Obtain the currently selected project from IVsMonitorSelection.
      IVsHierarchy targetHierarchy = null;
      IntPtr currentHierarchy = IntPtr.Zero, currentSelectionContainer = IntPtr.Zero;

      IVsMonitorSelection monitorSelection = DebuggerPackage.s_Instance.GetService<IVsMonitorSelection>();
      if (monitorSelection == null)
      {
        throw new InvalidOperationException();
      }

      try
      {
        uint selid = 0;
        IVsMultiItemSelect multiSelectItem = null;
        ErrorHandler.ThrowOnFailure(
                monitorSelection.GetCurrentSelection(out currentHierarchy, out selid, out multiSelectItem, out currentSelectionContainer));

        // make sure the hierarchy is valid and represents a single item selection
        if (selid != VSConstants.VSITEMID_NIL
            && currentHierarchy != IntPtr.Zero
            && selid != VSConstants.VSITEMID_SELECTION)
        {
          // The same single-item rule as in OnCommandStatus applies here, and the COM pointers are
          // released in finally.
          targetHierarchy = Marshal.GetObjectForIUnknown(currentHierarchy) as IVsHierarchy;

          // At this point we can now check for flavor.  If not flavored, do so, else remove flavor.
          AddOrRemoveFlavorForProject(targetHierarchy);
        }
      }
      finally
      {
        if (currentHierarchy != IntPtr.Zero)
        {
          Marshal.Release(currentHierarchy);
          currentHierarchy = IntPtr.Zero;
        }

        if (currentSelectionContainer != IntPtr.Zero)
        {
          Marshal.Release(currentSelectionContainer);
          currentSelectionContainer = IntPtr.Zero;
        }
      }
    }

    /// <summary>
    /// Picks the direction from the current state: a flavored project loses the subtype and an
    /// unflavored one gains it.
    /// </summary>
    private static void AddOrRemoveFlavorForProject(IVsHierarchy hierarchy)
    {
      // Check of the project is already flavored, if so we need to remove and if
      // not we need to flavor.
      if (IsFlavored(hierarchy))
      {
        // Remove flavor.
        AddOrRemoveFlavorForProject(false, false, hierarchy);
      }
      else
      {
        // Add flavor.
        AddOrRemoveFlavorForProject(false, true, hierarchy);
      }
    }

    /// <summary>
    /// With fSilent set, nothing happens when the project is already in the requested state.
    /// Without it, the user is prompted, and a "No" answer throws OLE_E_PROMPTSAVECANCELLED.
    /// </summary>
    private static void AddOrRemoveFlavorForProject(bool fSilent, bool fAddFlavor, IVsHierarchy hierarchy)
    {
      if (false == IsFlavorable(hierarchy))
        return;

      IVsUIShell shell = DebuggerPackage.s_Instance.GetService<IVsUIShell>();
      if (shell == null)
      {
        throw new InvalidOperationException();
      }

      IVsSolution solution = DebuggerPackage.s_Instance.GetService<IVsSolution>();
      if (solution == null)
      {
        throw new InvalidOperationException();
      }

      // Only projects that support aggregation can have their subtype list rewritten.
      IVsAggregatableProject aggregatableProject = hierarchy as IVsAggregatableProject;

      if (aggregatableProject == null)
      {
        ErrorHandler.ThrowOnFailure(VSConstants.E_ABORT);
      }

      bool isFlavored = IsFlavored(hierarchy);

      // If we're not in the correct state, return
      if (fSilent && (isFlavored == fAddFlavor))
        return;

      // Retrieve the aggregate project types
      string aggregateProjectTypes;
      ErrorHandler.ThrowOnFailure(aggregatableProject.GetAggregateProjectTypeGuids(out aggregateProjectTypes));

      // Make the string uppercase to make comparing it to our flavor guid easier.
      aggregateProjectTypes = aggregateProjectTypes.ToUpper(CultureInfo.InvariantCulture);
      // The "B" format wraps the GUID in braces, so the search matches the braced entries in the
      // subtype list.
      string debuggerFlavorGuid = s_ourFlavorGuid.ToString("B").ToUpper(CultureInfo.InvariantCulture);

      // See if our project flavor is present.
      int ourFlavorIndex = aggregateProjectTypes.IndexOf(debuggerFlavorGuid);

      // Keep track of whether we end with the flavor or not
      bool endFlavored = false;
      if (-1 != ourFlavorIndex)
      {
        if (isFlavored)
        {
          endFlavored = false;
          // First, figure out how much we chop off the aggregateProjectsTypes.
          // If our flavor is anywhere but at the end, we remove it and the
          // following semicolon.
          // If our flavor is at the end and their is another flavor before it
          // we remove it, and the semicolon before it.
          // If our flavor is at the end and there are no other flavors we simply
          // remove it.
          int postFlavorCharLocation = ourFlavorIndex + debuggerFlavorGuid.Length + 1;
          if (postFlavorCharLocation >= aggregateProjectTypes.Length)
          {
            aggregateProjectTypes = aggregateProjectTypes.Substring(0, ourFlavorIndex).TrimEnd(new char[] { ';' });
          }
          else
          {
            aggregateProjectTypes = aggregateProjectTypes.Substring(0, ourFlavorIndex) +
                                        aggregateProjectTypes.Substring(postFlavorCharLocation);
          }
        }
        else
        {
          endFlavored = true;
        }
      }
      else if (false == isFlavored)
      {
        endFlavored = true;

        // Check whether we have a WAP project subtype
        string webApplicationProjectVsGuid = new Guid("fe3bbbb6-72d5-11d2-9ace-00c04f79a2a4").ToString("B").ToUpper(CultureInfo.InvariantCulture);
        int webAppVsFlavorIndex = aggregateProjectTypes.IndexOf(webApplicationProjectVsGuid);
        if (-1 == webAppVsFlavorIndex)
        {
          // We don't have a WAP project, so just put our flavor infront of any others
          aggregateProjectTypes = debuggerFlavorGuid + ';' + aggregateProjectTypes;
        }
        else
        {
          // We do have a WAP subtype.  This can lead to VS failures in certain configurations.
          // So we need to insert ourselves (the db2 subtype) in the aggregate project flavor list
          // after the WAP subtype, but before all others.

          // First figure out the index of the post-webAppVsFlavor character should be.
          int postWebAppVsFlavorChar = webAppVsFlavorIndex + webApplicationProjectVsGuid.Length + 1;
          if (postWebAppVsFlavorChar >= aggregateProjectTypes.Length)
          {
            // The WAP subtype is the last flavor, so only the flavors before it follow ours.
            aggregateProjectTypes = webApplicationProjectVsGuid + ';' + debuggerFlavorGuid + ';' +
                                        aggregateProjectTypes.Substring(0, webAppVsFlavorIndex).TrimEnd(new char[] { ';' });
          }
          else
          {
            // The WAP subtype is in the middle of the flavor list, so the flavors around it follow ours.
            aggregateProjectTypes = webApplicationProjectVsGuid + ';' + debuggerFlavorGuid + ';' +
                                        aggregateProjectTypes.Substring(0, webAppVsFlavorIndex) +
                                        aggregateProjectTypes.Substring(postWebAppVsFlavorChar);
          }
        }
      }
      else
      {
        endFlavored = false;
      }

      object dteProjObject;
      ErrorHandler.ThrowOnFailure(hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ExtObject, out dteProjObject));
      EnvDTE.Project dteProject = (EnvDTE.Project)(dteProjObject);

      if (!fSilent)
      {
        // Prompt the user.
        string promptText = string.Format(ResourceIDs.AddFlavorPrompt, dteProject.Name);
        string title = endFlavored ? (string)ResourceIDs.AddFlavorTitle : (string)ResourceIDs.RemoveFlavorTitle;
        if (false == VsShellUtilities.PromptYesNo(promptText, title, OLEMSGICON.OLEMSGICON_WARNING, shell))
        {
          Marshal.ThrowExceptionForHR(VSConstants.OLE_E_PROMPTSAVECANCELLED);
        }
      }

      // set a persistant variable to track this sub-type.
      dteProject.Globals[s_subtypeEnabledProjectVariableName] = endFlavored ? "true" : "false";
      dteProject.Globals.set_VariablePersists(s_subtypeEnabledProjectVariableName, true);
      if (endFlavored && (null != dteProject))
      {
        EnvDTE.Configuration config = dteProject.ConfigurationManager.ActiveConfiguration;
        // The hosting process is switched off whenever the subtype is being added.
        config.Properties.Item("UseVSHostingProcess").Value = false;
      }

      object disableBuildObject = null, itemIDObject = null;
      // Set the aggregate project types.
      ErrorHandler.ThrowOnFailure(aggregatableProject.SetAggregateProjectTypeGuids(aggregateProjectTypes));

      // Reload the project
      ErrorHandler.ThrowOnFailure(hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ParentHierarchy, out disableBuildObject));
      IVsPersistHierarchyItem2 persist = disableBuildObject as IVsPersistHierarchyItem2;
      ErrorHandler.ThrowOnFailure(hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ParentHierarchyItemid, out itemIDObject));
      // The item ID property comes back boxed as an int, so it is unboxed to int before being
      // converted to uint.
      uint itemId = (uint)(int)itemIDObject;

      // Save the project to disk.
      solution.SaveSolutionElement(32u, hierarchy, 0);
      if (persist != null)
      {
        // Reload the project.
        persist.ReloadItem(itemId, 0);
      }
    }

    /// <summary>
    /// Check whether passed in hierarchy is flavored.  Note that debugging requires us to load
    /// the project.  So before we check that we flavor the project, we must first load having
    /// null as the value of the subtype enabled variable and flavor guid in the project file.  
    /// </summary>
    /// <param name="hierarchy">hierarchy to verfiy if flavored or not</param>
    /// <returns>true, if hierarchy is flavored, false otherwise</returns>
    internal static bool IsFlavored(IVsHierarchy hierarchy)
    {
      bool fIsFlavored = false;
      object projectObject;
      ErrorHandler.ThrowOnFailure(
          hierarchy.GetProperty(
              VSConstants.VSITEMID_ROOT,
              (int)__VSHPROPID.VSHPROPID_ExtObject,
              out projectObject
              )
          );

      EnvDTE.Project dteProject = projectObject as EnvDTE.Project;
      if (dteProject == null || dteProject.Globals == null)
        return false;

      // The persisted global takes precedence. Any value other than exactly "false" counts as
      // flavored, and a non-string value would make the cast throw.
      if (dteProject.Globals.get_VariableExists(s_subtypeEnabledProjectVariableName))
      {
        //check if the value is true
        string val = (string)dteProject.Globals[s_subtypeEnabledProjectVariableName];
        fIsFlavored = val.CompareTo("false") == 0 ? false : true;
      }
      else
      {
        IVsAggregatableProject aggregatableProject = hierarchy as IVsAggregatableProject;

        if (null != aggregatableProject)
        {
          string aggregateProjectTypes;
          ErrorHandler.ThrowOnFailure(aggregatableProject.GetAggregateProjectTypeGuids(out aggregateProjectTypes));

          // Make the string uppercase to make comparing it to our flavor guid easier.
          aggregateProjectTypes = aggregateProjectTypes.ToUpper(CultureInfo.InvariantCulture);
          // The default GUID format has no braces, so this finds the GUID whether or not it
          // appears in braces.
          string DebuggerFlavorGuid = s_ourFlavorGuid.ToString().ToUpper(CultureInfo.InvariantCulture);

          // See if our project flavor is present.
          int ourFlavorIndex = aggregateProjectTypes.IndexOf(DebuggerFlavorGuid);

          if (-1 != ourFlavorIndex)
          {
            fIsFlavored = true;
          }
        }
      }

      return fIsFlavored;
    }

    /// <summary>
    /// Any exception while reading the type GUID is swallowed, and the project is then treated as
    /// not flavorable.
    /// </summary>
    private static bool IsFlavorable(IVsHierarchy hierarchy)
    {
      bool flavorable = false;
      try
      {
        Guid projectKindGuid = Guid.Empty;
        int hr = hierarchy.GetGuidProperty(
                  VSConstants.VSITEMID_ROOT,
                  (int)__VSHPROPID.VSHPROPID_TypeGuid,
                  out projectKindGuid
                  );

        if (ErrorHandler.Succeeded(hr) &&
                      s_flavorableProjectTypes.Contains(projectKindGuid))
        {
          flavorable = true;
        }
      }
      catch
      {
      }

      return flavorable;
    }

    static List<Guid> s_flavorableProjectTypes;
    static string s_subtypeEnabledProjectVariableName;
    static Guid s_ourFlavorGuid;
  }
}
