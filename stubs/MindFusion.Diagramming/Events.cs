// Stand-in for MindFusion Diagramming's event arguments (MindFusion.Diagramming): the node or link
// an event is about, the mouse position in diagram units, and Cancel for the validation events.
using System;
using System.Drawing;

namespace MindFusion.Diagramming
{
	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(DiagramNode node) : this(node, PointF.Empty)
		{
		}

		public NodeEventArgs(DiagramNode node, PointF mousePosition)
		{
			Node = node;
			MousePosition = mousePosition;
		}

		public DiagramNode Node { get; private set; }

		/// <summary>Where the mouse was, in diagram units.</summary>
		public PointF MousePosition { get; private set; }
	}

	/// <summary>A node about to be deleted by the user; Cancel keeps it.</summary>
	public class NodeValidationEventArgs : NodeEventArgs
	{
		public NodeValidationEventArgs(DiagramNode node) : base(node)
		{
		}

		public bool Cancel { get; set; }
	}

	public class LinkEventArgs : EventArgs
	{
		public LinkEventArgs(DiagramLink link) : this(link, PointF.Empty)
		{
		}

		public LinkEventArgs(DiagramLink link, PointF mousePosition)
		{
			Link = link;
			MousePosition = mousePosition;
		}

		public DiagramLink Link { get; private set; }

		public PointF MousePosition { get; private set; }
	}

	/// <summary>A link about to be deleted by the user; Cancel keeps it.</summary>
	public class LinkValidationEventArgs : LinkEventArgs
	{
		public LinkValidationEventArgs(DiagramLink link) : base(link)
		{
		}

		public bool Cancel { get; set; }
	}
}
