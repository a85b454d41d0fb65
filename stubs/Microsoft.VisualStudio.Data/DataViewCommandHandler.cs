// Stand-in for Visual Studio's DDEX 1.0 explorer commands (Microsoft.VisualStudio.Data:
// DataViewCommandHandler, OleCommand, OleCommandStatus, OleCommandTextType,
// OleCommandExecutionOption), written from the add-in's calls and overrides.
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>A command: its group's GUID and its id in the group.</summary>
	public sealed class OleCommand
	{
		private readonly Guid _groupGuid;
		private readonly int _commandId;

		public OleCommand(Guid groupGuid, int commandId)
		{
			_groupGuid = groupGuid;
			_commandId = commandId;
		}

		public Guid GroupGuid
		{
			get { return _groupGuid; }
		}

		public int CommandId
		{
			get { return _commandId; }
		}
	}

	/// <summary>How a command shows on a menu; the handler sets it.</summary>
	public sealed class OleCommandStatus
	{
		public bool Supported { get; set; }

		public bool Enabled { get; set; }

		public bool Visible { get; set; }

		/// <summary>The command's text, when the text type asked for is not None.</summary>
		public string Text { get; set; }
	}

	/// <summary>Which text of a command is asked for (as OLE's OLECMDTEXTF).</summary>
	public enum OleCommandTextType
	{
		None = 0,
		Name = 1,
		Status = 2
	}

	/// <summary>How a command is to run (as OLE's OLECMDEXECOPT).</summary>
	public enum OleCommandExecutionOption
	{
		DoDefault = 0,
		PromptUser = 1,
		DoNotPromptUser = 2,
		ShowHelp = 3
	}

	/// <summary>
	/// Handles commands on the nodes of a connection in the data explorer: sited on the
	/// connection's hierarchy, it reaches the nodes through its hierarchy accessor.
	/// </summary>
	public abstract class DataViewCommandHandler
	{
		private IVsUIHierarchy _site;
		private DataViewHierarchyAccessor _accessor;

		protected DataViewCommandHandler()
		{
		}

		/// <summary>
		/// The explorer hierarchy the handler serves. Setting it makes the hierarchy accessor;
		/// clearing it keeps the last accessor, so the handler can still reach its connection.
		/// </summary>
		public IVsUIHierarchy Site
		{
			get { return _site; }
			set
			{
				_site = value;
				if (value != null)
				{
					_accessor = new DataViewHierarchyAccessor(value);
				}
				OnSiteChanged(EventArgs.Empty);
			}
		}

		/// <summary>The accessor of the hierarchy the handler is (or was last) sited on.</summary>
		public DataViewHierarchyAccessor DataViewHierarchyAccessor
		{
			get { return _accessor; }
		}

		/// <summary>Called after the site is set or cleared.</summary>
		protected virtual void OnSiteChanged(EventArgs e)
		{
		}

		/// <summary>Sets how the command shows for the items and gives the status back.</summary>
		public abstract OleCommandStatus GetCommandStatus(int[] itemIds, OleCommand command, OleCommandTextType textType, OleCommandStatus status);

		/// <summary>Runs the command on the item; gives its result, or null.</summary>
		public abstract object ExecuteCommand(int itemId, OleCommand command, OleCommandExecutionOption executionOption, object arguments);
	}
}
