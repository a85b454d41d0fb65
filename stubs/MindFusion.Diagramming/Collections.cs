// Stand-in for MindFusion Diagramming's DiagramNodeCollection, DiagramLinkCollection, Selection and
// Factory (MindFusion.Diagramming). The diagram's own Nodes and Links add to and remove from the
// diagram; the others are lists handed out to read.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace MindFusion.Diagramming
{
	public class DiagramNodeCollection : IEnumerable<DiagramNode>
	{
		private readonly List<DiagramNode> list;
		private readonly Diagram owner;

		internal DiagramNodeCollection(List<DiagramNode> list)
		{
			this.list = list;
		}

		internal DiagramNodeCollection(Diagram owner, List<DiagramNode> list)
		{
			this.owner = owner;
			this.list = list;
		}

		public DiagramNode this[int index]
		{
			get { return list[index]; }
		}

		public int Count
		{
			get { return list.Count; }
		}

		public bool Contains(DiagramNode node)
		{
			return list.Contains(node);
		}

		/// <summary>Adds the node (to the diagram, for the diagram's Nodes).</summary>
		public void Add(DiagramNode node)
		{
			if (owner != null)
			{
				owner.AddNode(node);
			}
			else if (!list.Contains(node))
			{
				list.Add(node);
			}
		}

		/// <summary>Removes the node (from the diagram with its links, for the diagram's Nodes).</summary>
		public void Remove(DiagramNode node)
		{
			if (owner != null)
			{
				owner.RemoveNode(node);
			}
			else
			{
				list.Remove(node);
			}
		}

		public IEnumerator<DiagramNode> GetEnumerator()
		{
			return list.ToArray().AsEnumerable();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class DiagramLinkCollection : IEnumerable<DiagramLink>
	{
		private readonly List<DiagramLink> list;
		private readonly Diagram owner;

		internal DiagramLinkCollection(List<DiagramLink> list)
		{
			this.list = list;
		}

		internal DiagramLinkCollection(Diagram owner, List<DiagramLink> list)
		{
			this.owner = owner;
			this.list = list;
		}

		public DiagramLink this[int index]
		{
			get { return list[index]; }
		}

		public int Count
		{
			get { return list.Count; }
		}

		/// <summary>Removes the link (from the diagram, for the diagram's Links).</summary>
		public void Remove(DiagramLink link)
		{
			if (owner != null)
			{
				owner.RemoveLink(link);
			}
			else
			{
				list.Remove(link);
			}
		}

		/// <summary>Empties the collection (the diagram of its links, for the diagram's Links).</summary>
		public void Clear()
		{
			if (owner != null)
			{
				foreach (DiagramLink l in list.ToArray())
				{
					owner.RemoveLink(l);
				}
			}
			else
			{
				list.Clear();
			}
		}

		public IEnumerator<DiagramLink> GetEnumerator()
		{
			return list.ToArray().AsEnumerable();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>The selected nodes and links of a diagram.</summary>
	public class Selection
	{
		internal readonly List<DiagramNode> nodes = new List<DiagramNode>();
		internal readonly List<DiagramLink> links = new List<DiagramLink>();

		public DiagramNodeCollection Nodes
		{
			get { return new DiagramNodeCollection(new List<DiagramNode>(nodes)); }
		}

		public DiagramLinkCollection Links
		{
			get { return new DiagramLinkCollection(new List<DiagramLink>(links)); }
		}
	}

	/// <summary>Makes items and adds them to the diagram.</summary>
	public class Factory
	{
		private readonly Diagram diagram;

		internal Factory(Diagram diagram)
		{
			this.diagram = diagram;
		}

		public ShapeNode CreateShapeNode(float x, float y, float width, float height)
		{
			ShapeNode node = new ShapeNode(new RectangleF(x, y, width, height));
			diagram.AddNode(node);
			return node;
		}

		/// <summary>A table of two columns and four rows.</summary>
		public TableNode CreateTableNode(float x, float y, float width, float height)
		{
			TableNode node = new TableNode(new RectangleF(x, y, width, height), 2, 4);
			diagram.AddNode(node);
			return node;
		}

		/// <summary>A link from origin to row destinationRow of the table destination.</summary>
		public DiagramLink CreateDiagramLink(DiagramNode origin, TableNode destination, int destinationRow)
		{
			DiagramLink link = new DiagramLink(origin, destination, destinationRow);
			link.SetDefaults(diagram);
			diagram.AddLink(link);
			return link;
		}
	}

	internal static class EnumerableArray
	{
		internal static IEnumerator<T> AsEnumerable<T>(this T[] items)
		{
			return ((IEnumerable<T>) items).GetEnumerator();
		}
	}
}
