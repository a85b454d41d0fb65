// Stand-in for MindFusion Diagramming's Diagram (MindFusion.Diagramming): the document a view
// shows, holding the nodes and links, the selection and the active item, their default looks, and
// raising the item events the views pass on from the user.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace MindFusion.Diagramming
{
	public class Diagram
	{
		internal readonly List<DiagramNode> nodeList = new List<DiagramNode>();
		internal readonly List<DiagramLink> linkList = new List<DiagramLink>();
		private readonly DiagramNodeCollection nodes;
		private readonly DiagramLinkCollection links;
		private readonly Factory factory;
		private readonly Selection selection = new Selection();
		private readonly Style diagramStyle = new Style();
		private readonly HandlesVisualStyle disabledHandlesStyle = new HandlesVisualStyle();
		private DiagramItem activeItem;
		private RectangleF bounds = new RectangleF(0, 0, 210, 297);
		private GraphicsUnit measureUnit = GraphicsUnit.Millimeter;
		private MindFusion.Drawing.Brush backBrush = new MindFusion.Drawing.SolidBrush(Color.White);
		private AutoResize autoResize = AutoResize.None;
		private Shape linkHeadShape = ArrowHeads.Arrow;
		private float linkHeadShapeSize = 5;
		private float linkBaseShapeSize = 5;
		private bool selectAfterCreate = true;
		private bool enableStyledText;
		private ShadowsStyle shadowsStyle = ShadowsStyle.None;
		private CustomDraw shapeCustomDraw = CustomDraw.None;
		private Font defaultFont;

		public event EventHandler<LinkEventArgs> LinkActivated;
		public event EventHandler<LinkEventArgs> LinkClicked;
		public event EventHandler<LinkEventArgs> LinkDeactivated;
		public event EventHandler<LinkEventArgs> LinkDeleted;
		public event EventHandler<LinkValidationEventArgs> LinkDeleting;
		public event EventHandler<NodeEventArgs> NodeClicked;
		public event EventHandler<NodeEventArgs> NodeCreated;
		public event EventHandler<NodeEventArgs> NodeDeleted;
		public event EventHandler<NodeValidationEventArgs> NodeDeleting;
		public event EventHandler<NodeEventArgs> NodeDoubleClicked;
		public event EventHandler<NodeEventArgs> NodeModified;

		/// <summary>Raised on every change that views must show.</summary>
		internal event EventHandler Changed;

		public Diagram()
		{
			nodes = new DiagramNodeCollection(this, nodeList);
			links = new DiagramLinkCollection(this, linkList);
			factory = new Factory(this);
		}

		public DiagramNodeCollection Nodes
		{
			get { return nodes; }
		}

		public DiagramLinkCollection Links
		{
			get { return links; }
		}

		public Factory Factory
		{
			get { return factory; }
		}

		public Selection Selection
		{
			get { return selection; }
		}

		/// <summary>The item the user (or the caller) selected last.</summary>
		public DiagramItem ActiveItem
		{
			get { return activeItem; }
		}

		/// <summary>The area of the diagram, in MeasureUnit.</summary>
		public RectangleF Bounds
		{
			get { return bounds; }
			set { bounds = value; OnChanged(); }
		}

		public GraphicsUnit MeasureUnit
		{
			get { return measureUnit; }
			set { measureUnit = value; OnChanged(); }
		}

		public MindFusion.Drawing.Brush BackBrush
		{
			get { return backBrush; }
			set { backBrush = value; OnChanged(); }
		}

		/// <summary>RightAndDown grows Bounds when a node goes past its right or bottom edge.</summary>
		public AutoResize AutoResize
		{
			get { return autoResize; }
			set { autoResize = value; }
		}

		public Style DiagramStyle
		{
			get { return diagramStyle; }
		}

		public HandlesVisualStyle DisabledHandlesStyle
		{
			get { return disabledHandlesStyle; }
		}

		public bool EnableStyledText
		{
			get { return enableStyledText; }
			set { enableStyledText = value; }
		}

		public Shape LinkHeadShape
		{
			get { return linkHeadShape; }
			set { linkHeadShape = value; }
		}

		public float LinkHeadShapeSize
		{
			get { return linkHeadShapeSize; }
			set { linkHeadShapeSize = value; }
		}

		public float LinkBaseShapeSize
		{
			get { return linkBaseShapeSize; }
			set { linkBaseShapeSize = value; }
		}

		/// <summary>Whether a node the user draws becomes selected.</summary>
		public bool SelectAfterCreate
		{
			get { return selectAfterCreate; }
			set { selectAfterCreate = value; }
		}

		public ShadowsStyle ShadowsStyle
		{
			get { return shadowsStyle; }
			set { shadowsStyle = value; OnChanged(); }
		}

		public CustomDraw ShapeCustomDraw
		{
			get { return shapeCustomDraw; }
			set { shapeCustomDraw = value; }
		}

		/// <summary>
		/// This stub gives a fixed 5 with no setter, unlike the library's property, which can be
		/// set.
		/// </summary>
		public float TableCaptionHeight
		{
			get { return 5; }
		}

		/// <summary>
		/// This stub gives a fixed 4 with no setter, unlike the library's property, which can be
		/// set.
		/// </summary>
		public float TableRowHeight
		{
			get { return 4; }
		}

		internal Font DefaultFont
		{
			get
			{
				if (defaultFont == null || defaultFont.Style != diagramStyle.FontStyle
					|| (!string.IsNullOrEmpty(diagramStyle.FontFamily) && defaultFont.OriginalFontName != diagramStyle.FontFamily)
					|| (diagramStyle.FontSize > 0 && defaultFont.SizeInPoints != diagramStyle.FontSize))
				{
					defaultFont = diagramStyle.CreateFont();
				}
				return defaultFont;
			}
		}

		/// <summary>The topmost visible node at the point (diagram units), or null.</summary>
		public DiagramNode GetNodeAt(PointF point)
		{
			for (int i = nodeList.Count - 1; i >= 0; i--)
			{
				if (nodeList[i].HitTest(point))
				{
					return nodeList[i];
				}
			}
			return null;
		}

		internal DiagramLink GetLinkAt(PointF point)
		{
			for (int i = linkList.Count - 1; i >= 0; i--)
			{
				if (linkList[i].HitTest(point))
				{
					return linkList[i];
				}
			}
			return null;
		}

		/// <summary>Sizes a table to its columns' texts and its rows.</summary>
		public void ResizeToFitItem(DiagramItem item)
		{
			// Any item that is not a table is left as it is in this stub. The library also fits
			// other nodes, such as shapes, to their content.
			TableNode t = item as TableNode;
			if (t == null)
			{
				return;
			}
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				t.FitToContents(g, Viewport.PixelsPerUnit(measureUnit, g.DpiX));
			}
		}

		/// <summary>Replaces the diagram's items with those of a layout file: an XML document
		/// &lt;Diagram&gt; holding &lt;Shape Left Top Width Height Text/&gt;, &lt;Table Left Top
		/// Width Height Caption ToolTip&gt; with &lt;Row&gt;&lt;Cell&gt;text&lt;/Cell&gt;...&lt;/Row&gt;
		/// rows, and &lt;Link Origin Destination Row/&gt; naming nodes by their place (from 0)
		/// among the Shape and Table elements.</summary>
		public void LoadFromFile(string fileName)
		{
			// This stub reads only the small XML layout described above. The library's
			// LoadFromFile reads files written by its SaveToFile.
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(fileName);
			foreach (DiagramNode n in nodeList.ToArray())
			{
				RemoveNode(n);
			}
			List<DiagramNode> made = new List<DiagramNode>();
			foreach (XmlNode x in doc.DocumentElement.ChildNodes)
			{
				XmlElement e = x as XmlElement;
				if (e == null)
				{
					continue;
				}
				RectangleF r = new RectangleF(Num(e, "Left"), Num(e, "Top"), Num(e, "Width"), Num(e, "Height"));
				if (e.Name == "Shape")
				{
					ShapeNode s = factory.CreateShapeNode(r.X, r.Y, r.Width, r.Height);
					s.Text = e.GetAttribute("Text");
					made.Add(s);
				}
				else if (e.Name == "Table")
				{
					TableNode t = factory.CreateTableNode(r.X, r.Y, r.Width, r.Height);
					t.Caption = e.GetAttribute("Caption");
					t.ToolTip = e.GetAttribute("ToolTip");
					t.ConnectionStyle = TableConnectionStyle.Rows;
					t.Rows.Clear();
					foreach (XmlElement row in e.SelectNodes("Row"))
					{
						int i = t.AddRow();
						XmlNodeList cells = row.SelectNodes("Cell");
						for (int c = 0; c < cells.Count && c < t.Columns.Count; c++)
						{
							t[c, i].Text = cells[c].InnerText;
						}
					}
					made.Add(t);
				}
				else if (e.Name == "Link")
				{
					DiagramNode from = made[(int) Num(e, "Origin")];
					TableNode to = made[(int) Num(e, "Destination")] as TableNode;
					if (to == null)
					{
						throw new FormatException("A link must end at a table.");
					}
					factory.CreateDiagramLink(from, to, e.HasAttribute("Row") ? (int) Num(e, "Row") : -1);
				}
			}
			OnChanged();
		}

		private static float Num(XmlElement e, string name)
		{
			return float.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture);
		}

		// ---------------------------------------------------------------- items

		internal void AddNode(DiagramNode node)
		{
			if (node.diagram == this)
			{
				return;
			}
			node.diagram = this;
			nodeList.Add(node);
			NodeBoundsChanged(node);
		}

		internal void RemoveNode(DiagramNode node)
		{
			if (node.diagram != this)
			{
				return;
			}
			foreach (DiagramLink l in node.GetAllLinks())
			{
				RemoveLink(l);
			}
			if (node.masterGroup != null)
			{
				node.masterGroup.Detach(node);
			}
			foreach (DiagramNode n in node.SubordinateGroup.AttachedNodes)
			{
				node.SubordinateGroup.Detach(n);
			}
			SetSelected(node, false);
			if (activeItem == node)
			{
				SetActive(null);
			}
			nodeList.Remove(node);
			node.diagram = null;
			if (NodeDeleted != null)
			{
				NodeDeleted(this, new NodeEventArgs(node));
			}
			OnChanged();
		}

		internal void AddLink(DiagramLink link)
		{
			link.diagram = this;
			linkList.Add(link);
			link.Origin.outgoing.Add(link);
			link.Destination.incoming.Add(link);
			OnChanged();
		}

		internal void RemoveLink(DiagramLink link)
		{
			if (link.diagram != this)
			{
				return;
			}
			SetSelected(link, false);
			if (activeItem == link)
			{
				SetActive(null);
			}
			linkList.Remove(link);
			link.Origin.outgoing.Remove(link);
			link.Destination.incoming.Remove(link);
			link.diagram = null;
			if (LinkDeleted != null)
			{
				LinkDeleted(this, new LinkEventArgs(link));
			}
			OnChanged();
		}

		/// <summary>Lays out again the links of a moved or resized node, and grows the diagram.</summary>
		internal void NodeBoundsChanged(DiagramNode node)
		{
			foreach (DiagramLink l in node.GetAllLinks())
			{
				l.Route();
			}
			// Only RightAndDown is handled here. The library's AllDirections mode also grows the
			// bounds to the left and up; in this stub it leaves them unchanged.
			if (autoResize == AutoResize.RightAndDown)
			{
				RectangleF b = node.Bounds;
				if (b.Right > bounds.Right || b.Bottom > bounds.Bottom)
				{
					bounds = RectangleF.FromLTRB(bounds.Left, bounds.Top, Math.Max(bounds.Right, b.Right), Math.Max(bounds.Bottom, b.Bottom));
				}
			}
			OnChanged();
		}

		internal void SetSelected(DiagramItem item, bool value)
		{
			if (item.selected == value)
			{
				if (value)
				{
					SetActive(item);
				}
				return;
			}
			item.selected = value;
			DiagramNode n = item as DiagramNode;
			DiagramLink l = item as DiagramLink;
			if (value)
			{
				if (n != null)
				{
					selection.nodes.Add(n);
				}
				if (l != null)
				{
					selection.links.Add(l);
				}
				SetActive(item);
			}
			else
			{
				selection.nodes.Remove(n);
				selection.links.Remove(l);
				if (activeItem == item)
				{
					DiagramItem last = selection.links.Count > 0 ? (DiagramItem) selection.links[selection.links.Count - 1]
						: selection.nodes.Count > 0 ? selection.nodes[selection.nodes.Count - 1] : null;
					SetActive(last);
				}
			}
			OnChanged();
		}

		internal void ClearSelection()
		{
			foreach (DiagramNode n in selection.nodes.ToArray())
			{
				SetSelected(n, false);
			}
			foreach (DiagramLink l in selection.links.ToArray())
			{
				SetSelected(l, false);
			}
			SetActive(null);
		}

		private void SetActive(DiagramItem item)
		{
			if (activeItem == item)
			{
				return;
			}
			DiagramLink old = activeItem as DiagramLink;
			activeItem = item;
			if (old != null && LinkDeactivated != null)
			{
				LinkDeactivated(this, new LinkEventArgs(old));
			}
			DiagramLink now = item as DiagramLink;
			if (now != null && LinkActivated != null)
			{
				LinkActivated(this, new LinkEventArgs(now));
			}
		}

		internal void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		// ---------------------------------------------------------------- user events (raised by views)

		internal void RaiseNodeClicked(DiagramNode node, PointF at)
		{
			if (NodeClicked != null)
			{
				NodeClicked(this, new NodeEventArgs(node, at));
			}
		}

		internal void RaiseNodeDoubleClicked(DiagramNode node, PointF at)
		{
			if (NodeDoubleClicked != null)
			{
				NodeDoubleClicked(this, new NodeEventArgs(node, at));
			}
		}

		internal void RaiseNodeModified(DiagramNode node, PointF at)
		{
			if (NodeModified != null)
			{
				NodeModified(this, new NodeEventArgs(node, at));
			}
		}

		internal void RaiseNodeCreated(DiagramNode node, PointF at)
		{
			if (NodeCreated != null)
			{
				NodeCreated(this, new NodeEventArgs(node, at));
			}
		}

		internal void RaiseLinkClicked(DiagramLink link, PointF at)
		{
			if (LinkClicked != null)
			{
				LinkClicked(this, new LinkEventArgs(link, at));
			}
		}

		/// <summary>Deletes the selected items as the user asked, each after NodeDeleting or
		/// LinkDeleting (whose Cancel keeps it).</summary>
		internal void DeleteSelection()
		{
			foreach (DiagramLink l in selection.links.ToArray())
			{
				LinkValidationEventArgs e = new LinkValidationEventArgs(l);
				if (LinkDeleting != null)
				{
					LinkDeleting(this, e);
				}
				if (!e.Cancel)
				{
					RemoveLink(l);
				}
			}
			foreach (DiagramNode n in selection.nodes.ToArray())
			{
				NodeValidationEventArgs e = new NodeValidationEventArgs(n);
				if (NodeDeleting != null)
				{
					NodeDeleting(this, e);
				}
				if (!e.Cancel)
				{
					RemoveNode(n);
				}
			}
		}
	}
}
