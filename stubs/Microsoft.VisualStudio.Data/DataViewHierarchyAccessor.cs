// Stand-in for Visual Studio's DDEX 1.0 explorer nodes (Microsoft.VisualStudio.Data:
// DataViewHierarchyAccessor, and the data explorer's hierarchy of a connection), written from the
// add-in's calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>
	/// Answers for the nodes of a data explorer connection: each node has an item id and a node
	/// path such as "/Connection/Tables/Table[@Schema='S' and @Name='T']", whose last step gives
	/// the node's id ("Table") and whose [@Property='value'] tests give its object's properties.
	/// </summary>
	public class DataViewHierarchyAccessor
	{
		private readonly DataExplorerHierarchy _hierarchy;

		public DataViewHierarchyAccessor(IVsUIHierarchy hierarchy)
		{
			_hierarchy = hierarchy as DataExplorerHierarchy;
			if (_hierarchy == null)
			{
				throw new ArgumentException("This is no data explorer hierarchy.", "hierarchy");
			}
		}

		public IVsUIHierarchy Hierarchy
		{
			get { return _hierarchy; }
		}

		/// <summary>The open data connection of the hierarchy's explorer connection.</summary>
		public DataConnection Connection
		{
			get { return _hierarchy.Owner.Connection; }
		}

		/// <summary>Makes a node for a new object; its path is set with SetNodePath.</summary>
		public int CreateObjectNode()
		{
			return _hierarchy.AddNode(null);
		}

		public void SetNodePath(int itemId, string nodePath)
		{
			_hierarchy.GetNode(itemId).Steps = NodePath.Parse(nodePath);
		}

		/// <summary>The item id of the node at that path (made when first asked for).</summary>
		public int GetItemIdFromNodePath(string nodePath)
		{
			return _hierarchy.FindOrAddNode(NodePath.Parse(nodePath));
		}

		/// <summary>Takes the node and the nodes below it out of the tree.</summary>
		public void DropObjectNode(int itemId)
		{
			_hierarchy.DropNode(itemId, true);
		}

		/// <summary>The node's id: the name of its path's last step (e.g. "Table").</summary>
		public string GetNodeId(int itemId)
		{
			NodePath.Step step = _hierarchy.GetNode(itemId).LastStep;
			return step != null ? step.Name : null;
		}

		/// <summary>The node's name: its object's "Name" property, else its id.</summary>
		public string GetNodeName(int itemId)
		{
			object name = GetObjectProperty(itemId, "Name");
			return name != null ? name.ToString() : GetNodeId(itemId);
		}

		/// <summary>
		/// A property of the node's object, from the tests of its path (the last step's before
		/// those of the steps above it); null when the path names none.
		/// </summary>
		public object GetObjectProperty(int itemId, string propertyName)
		{
			List<NodePath.Step> steps = _hierarchy.GetNode(itemId).Steps;
			if (steps == null)
			{
				return null;
			}
			for (int i = steps.Count - 1; i >= 0; i--)
			{
				string value;
				if (steps[i].Properties.TryGetValue(propertyName, out value))
				{
					return value;
				}
			}
			return null;
		}

		/// <summary>Runs the command on the node through the hierarchy; throws when it fails.</summary>
		public object ExecuteCommand(int itemId, OleCommand command)
		{
			Guid group = command.GroupGuid;
			int hr = _hierarchy.ExecCommand(unchecked((uint)itemId), ref group, unchecked((uint)command.CommandId), 0, IntPtr.Zero, IntPtr.Zero);
			if (hr < 0)
			{
				Marshal.ThrowExceptionForHR(hr);
			}
			return null;
		}
	}

	/// <summary>A node path: steps "Name" or "Name[@Key='value' and @Key2='value2']" after "/".</summary>
	internal static class NodePath
	{
		internal sealed class Step
		{
			internal string Name;
			internal Dictionary<string, string> Properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

			internal bool SameAs(Step other)
			{
				if (!string.Equals(Name, other.Name, StringComparison.Ordinal) || Properties.Count != other.Properties.Count)
				{
					return false;
				}
				foreach (KeyValuePair<string, string> pair in Properties)
				{
					string value;
					if (!other.Properties.TryGetValue(pair.Key, out value) || value != pair.Value)
					{
						return false;
					}
				}
				return true;
			}
		}

		internal static List<Step> Parse(string path)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}
			List<Step> steps = new List<Step>();
			int i = 0;
			while (i < path.Length)
			{
				if (path[i] == '/')
				{
					i++;
					continue;
				}
				Step step = new Step();
				int start = i;
				while (i < path.Length && path[i] != '/' && path[i] != '[')
				{
					i++;
				}
				step.Name = path.Substring(start, i - start).Trim();
				if (i < path.Length && path[i] == '[')
				{
					i = ParseTests(path, i + 1, step);
				}
				steps.Add(step);
			}
			return steps;
		}

		/// <summary>Reads "@Key = 'value' (and ...)*]" from i on; gives the index after "]".</summary>
		private static int ParseTests(string path, int i, Step step)
		{
			while (true)
			{
				while (i < path.Length && path[i] == ' ')
				{
					i++;
				}
				if (i < path.Length && path[i] == ']')
				{
					return i + 1;
				}
				if (string.CompareOrdinal(path, i, "and ", 0, 4) == 0)
				{
					i += 4;
					continue;
				}
				if (i >= path.Length || path[i] != '@')
				{
					throw new FormatException("Bad node path: " + path);
				}
				int equals = path.IndexOf('=', i);
				if (equals < 0)
				{
					throw new FormatException("Bad node path: " + path);
				}
				string key = path.Substring(i + 1, equals - i - 1).Trim();
				i = equals + 1;
				while (i < path.Length && path[i] == ' ')
				{
					i++;
				}
				if (i >= path.Length || (path[i] != '\'' && path[i] != '"'))
				{
					throw new FormatException("Bad node path: " + path);
				}
				char quote = path[i];
				int end = path.IndexOf(quote, i + 1);
				if (end < 0)
				{
					throw new FormatException("Bad node path: " + path);
				}
				step.Properties[key] = path.Substring(i + 1, end - i - 1);
				i = end + 1;
			}
		}

		internal static bool Same(List<Step> a, List<Step> b)
		{
			if (a == null || b == null || a.Count != b.Count)
			{
				return false;
			}
			for (int i = 0; i < a.Count; i++)
			{
				if (!a[i].SameAs(b[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Whether path lies below (not at) the ancestor path.</summary>
		internal static bool Below(List<Step> path, List<Step> ancestor)
		{
			if (path == null || ancestor == null || path.Count <= ancestor.Count)
			{
				return false;
			}
			for (int i = 0; i < ancestor.Count; i++)
			{
				if (!path[i].SameAs(ancestor[i]))
				{
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// The data explorer's tree of one connection. Its nodes are made when asked for by path;
	/// the standard Refresh command drops the nodes below a node so they are read anew.
	/// </summary>
	internal sealed class DataExplorerHierarchy : IVsUIHierarchy
	{
		internal sealed class Node
		{
			internal List<NodePath.Step> Steps;

			internal NodePath.Step LastStep
			{
				get { return Steps != null && Steps.Count > 0 ? Steps[Steps.Count - 1] : null; }
			}
		}

		private const int RootItemId = unchecked((int)0xFFFFFFFE);
		private static readonly Guid StandardCommandSet97 = new Guid("5EFC7975-14BC-11CF-9B2B-00AA00573819");
		private const uint RefreshCommandId = 189;
		private const int OleCommandNotSupported = unchecked((int)0x80040100);
		private const int NotImplemented = unchecked((int)0x80004001);

		private readonly DataExplorerConnection _owner;
		private readonly Dictionary<int, Node> _nodes = new Dictionary<int, Node>();
		private int _nextItemId = 1;

		internal DataExplorerHierarchy(DataExplorerConnection owner)
		{
			_owner = owner;
			Node root = new Node();
			root.Steps = NodePath.Parse("/Connection");
			_nodes.Add(RootItemId, root);
		}

		internal DataExplorerConnection Owner
		{
			get { return _owner; }
		}

		internal int AddNode(List<NodePath.Step> steps)
		{
			Node node = new Node();
			node.Steps = steps;
			int itemId = _nextItemId++;
			_nodes.Add(itemId, node);
			return itemId;
		}

		internal Node GetNode(int itemId)
		{
			Node node;
			if (!_nodes.TryGetValue(itemId, out node))
			{
				throw new ArgumentException("No node has the item id " + itemId + ".", "itemId");
			}
			return node;
		}

		internal int FindOrAddNode(List<NodePath.Step> steps)
		{
			foreach (KeyValuePair<int, Node> pair in _nodes)
			{
				if (NodePath.Same(pair.Value.Steps, steps))
				{
					return pair.Key;
				}
			}
			return AddNode(steps);
		}

		/// <summary>Drops the nodes below the node, and the node itself when asked.</summary>
		internal void DropNode(int itemId, bool itself)
		{
			Node node = GetNode(itemId);
			List<int> dropped = new List<int>();
			foreach (KeyValuePair<int, Node> pair in _nodes)
			{
				if (pair.Key != RootItemId && ((itself && pair.Key == itemId) || NodePath.Below(pair.Value.Steps, node.Steps)))
				{
					dropped.Add(pair.Key);
				}
			}
			foreach (int id in dropped)
			{
				_nodes.Remove(id);
			}
		}

		public int ExecCommand(uint itemid, ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			if (pguidCmdGroup == StandardCommandSet97 && nCmdID == RefreshCommandId)
			{
				DropNode(unchecked((int)itemid), false);
				return 0;
			}
			return OleCommandNotSupported;
		}

		public int QueryStatusCommand(uint itemid, ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			for (int i = 0; i < cCmds; i++)
			{
				prgCmds[i].cmdf = (pguidCmdGroup == StandardCommandSet97 && prgCmds[i].cmdID == RefreshCommandId)
					? (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED) : 0;
			}
			return 0;
		}

		// The rest of the hierarchy interface is Visual Studio's own business; the add-in does
		// not use it.
		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) { return NotImplemented; }
		public int GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { ppSP = null; return NotImplemented; }
		public int QueryClose(out int pfCanClose) { pfCanClose = 1; return 0; }
		public int Close() { return 0; }
		public int GetGuidProperty(uint itemid, int propid, out Guid pguid) { pguid = Guid.Empty; return NotImplemented; }
		public int SetGuidProperty(uint itemid, int propid, ref Guid rguid) { return NotImplemented; }
		public int GetProperty(uint itemid, int propid, out object pvar) { pvar = null; return NotImplemented; }
		public int SetProperty(uint itemid, int propid, object var) { return NotImplemented; }
		public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested) { ppHierarchyNested = IntPtr.Zero; pitemidNested = 0; return NotImplemented; }
		public int GetCanonicalName(uint itemid, out string pbstrName) { pbstrName = null; return NotImplemented; }
		public int ParseCanonicalName(string pszName, out uint pitemid) { pitemid = 0; return NotImplemented; }
		public int Unused0() { return NotImplemented; }
		public int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie) { pdwCookie = 0; return NotImplemented; }
		public int UnadviseHierarchyEvents(uint dwCookie) { return NotImplemented; }
		public int Unused1() { return NotImplemented; }
		public int Unused2() { return NotImplemented; }
		public int Unused3() { return NotImplemented; }
		public int Unused4() { return NotImplemented; }
	}
}
