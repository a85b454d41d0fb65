// Stand-in for MindFusion Diagramming's DiagramItem, DiagramNode, ShapeNode and Group
// (MindFusion.Diagramming): the items of a diagram, boxes with text, and nodes attached to another
// node so that they move and size with it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MindFusion.Diagramming
{
	/// <summary>A node or link of a diagram.</summary>
	public abstract class DiagramItem
	{
		internal Diagram diagram;
		private object tag;
		private bool visible = true;
		internal bool selected;
		private MindFusion.Drawing.Pen pen;
		private MindFusion.Drawing.Brush brush;
		private string toolTip = "";
		private HandlesStyle handlesStyle = HandlesStyle.SquareHandles;

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Invalidate(); }
		}

		/// <summary>Whether the item is in the diagram's selection; selecting makes it the active item.</summary>
		public bool Selected
		{
			get { return selected; }
			set
			{
				if (diagram != null)
				{
					diagram.SetSelected(this, value);
				}
				else
				{
					selected = value;
				}
			}
		}

		public MindFusion.Drawing.Pen Pen
		{
			get { return pen; }
			set { pen = value; Invalidate(); }
		}

		public MindFusion.Drawing.Brush Brush
		{
			get { return brush; }
			set { brush = value; Invalidate(); }
		}

		/// <summary>Text the view shows while the mouse rests on the item.</summary>
		public string ToolTip
		{
			get { return toolTip; }
			set { toolTip = value ?? ""; }
		}

		public HandlesStyle HandlesStyle
		{
			get { return handlesStyle; }
			set { handlesStyle = value; Invalidate(); }
		}

		internal void Invalidate()
		{
			if (diagram != null)
			{
				diagram.OnChanged();
			}
		}

		internal abstract void Draw(Graphics g, Viewport v);

		internal abstract void DrawSelection(Graphics g, Viewport v);

		/// <summary>Whether the diagram point p is on the item.</summary>
		internal abstract bool HitTest(PointF p);
	}

	/// <summary>An item with bounds that links start or end at.</summary>
	public abstract class DiagramNode : DiagramItem
	{
		private RectangleF bounds;
		private string text = "";
		private string hyperLink = "";
		private Font font;
		private MindFusion.Drawing.Brush textBrush;
		private AdjustmentHandles enabledHandles = AdjustmentHandles.All;
		private Group subordinateGroup;
		internal Group masterGroup;
		internal readonly List<DiagramLink> outgoing = new List<DiagramLink>();
		internal readonly List<DiagramLink> incoming = new List<DiagramLink>();

		protected DiagramNode(RectangleF bounds)
		{
			this.bounds = bounds;
		}

		/// <summary>Place and size in diagram units; links and attached nodes follow.</summary>
		public RectangleF Bounds
		{
			get { return bounds; }
			set
			{
				RectangleF old = bounds;
				bounds = value;
				if (subordinateGroup != null)
				{
					subordinateGroup.MasterChanged(old, value);
				}
				if (diagram != null)
				{
					diagram.NodeBoundsChanged(this);
				}
			}
		}

		/// <summary>Moves the node's top-left corner to (x, y).</summary>
		public void Move(float x, float y)
		{
			Bounds = new RectangleF(x, y, bounds.Width, bounds.Height);
		}

		public string Text
		{
			get { return text; }
			set { text = value ?? ""; Invalidate(); }
		}

		/// <summary>A text of the caller's kept with the node.</summary>
		public string HyperLink
		{
			get { return hyperLink; }
			set { hyperLink = value ?? ""; }
		}

		/// <summary>The node's font; unset, the diagram's.</summary>
		public Font Font
		{
			get { return font ?? (diagram != null ? diagram.DefaultFont : SystemFonts.DefaultFont); }
			set { font = value; Invalidate(); }
		}

		public MindFusion.Drawing.Brush TextBrush
		{
			get { return textBrush; }
			set { textBrush = value; Invalidate(); }
		}

		/// <summary>The handles the user may drag to resize the node.</summary>
		public AdjustmentHandles EnabledHandles
		{
			get { return enabledHandles; }
			set { enabledHandles = value; }
		}

		/// <summary>The nodes attached to this one.</summary>
		public Group SubordinateGroup
		{
			get
			{
				if (subordinateGroup == null)
				{
					subordinateGroup = new Group(this);
				}
				return subordinateGroup;
			}
		}

		/// <summary>Attaches the node to master: it keeps the place given in percent of master's
		/// bounds (left, top, right, bottom) when master is resized, and moves with it.</summary>
		public void AttachTo(DiagramNode master, int left, int top, int right, int bottom)
		{
			if (masterGroup != null)
			{
				masterGroup.Detach(this);
			}
			master.SubordinateGroup.Attach(this, RectangleF.FromLTRB(left, top, right, bottom));
		}

		/// <summary>Every link starting or ending at the node.</summary>
		public DiagramLinkCollection GetAllLinks()
		{
			List<DiagramLink> all = new List<DiagramLink>(outgoing);
			foreach (DiagramLink l in incoming)
			{
				if (!all.Contains(l))
				{
					all.Add(l);
				}
			}
			return new DiagramLinkCollection(all);
		}

		public DiagramLinkCollection IncomingLinks
		{
			get { return new DiagramLinkCollection(new List<DiagramLink>(incoming)); }
		}

		public DiagramLinkCollection OutgoingLinks
		{
			get { return new DiagramLinkCollection(new List<DiagramLink>(outgoing)); }
		}

		internal override bool HitTest(PointF p)
		{
			return Visible && bounds.Contains(p);
		}

		/// <summary>Where a link meets the node: the middle of the side facing the other end.</summary>
		internal virtual PointF LinkPoint(int row, PointF toward)
		{
			float y = bounds.Top + bounds.Height / 2;
			float x = toward.X >= bounds.Left + bounds.Width / 2 ? bounds.Right : bounds.Left;
			return new PointF(x, y);
		}

		internal void DrawShadow(Graphics g, Viewport v, MindFusion.Drawing.Brush shadowBrush, float dx, float dy)
		{
			if (diagram == null || diagram.ShadowsStyle != ShadowsStyle.OneLevel)
			{
				return;
			}
			RectangleF r = v.ToView(bounds);
			r.Offset(dx * v.Scale, dy * v.Scale);
			v.Fill(g, shadowBrush, Color.FromArgb(96, Color.Gray), r);
		}

		internal override void DrawSelection(Graphics g, Viewport v)
		{
			RectangleF r = v.ToView(bounds);
			bool disabled = EnabledHandles == AdjustmentHandles.None;
			HandlesVisualStyle hv = diagram != null ? diagram.DisabledHandlesStyle : null;
			Color frame = disabled && hv != null && hv.DashPen != null ? hv.DashPen.Color : Color.Black;
			Color handle = disabled && hv != null && hv.HandlePen != null ? hv.HandlePen.Color : Color.Black;
			switch (HandlesStyle)
			{
				case HandlesStyle.DashFrame:
					using (System.Drawing.Pen p = new System.Drawing.Pen(frame))
					{
						p.DashStyle = DashStyle.Dash;
						g.DrawRectangle(p, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
					}
					break;
				case HandlesStyle.HatchHandles:
					using (HatchBrush hb = new HatchBrush(HatchStyle.BackwardDiagonal, frame, Color.Transparent))
					using (System.Drawing.Pen p = new System.Drawing.Pen(hb, 4))
					{
						g.DrawRectangle(p, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
					}
					break;
				default:
					using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(disabled ? Color.Gray : Color.White))
					using (System.Drawing.Pen p = new System.Drawing.Pen(handle))
					{
						foreach (PointF h in HandlePoints(r))
						{
							g.FillRectangle(b, h.X - 3, h.Y - 3, 6, 6);
							g.DrawRectangle(p, h.X - 3, h.Y - 3, 6, 6);
						}
					}
					break;
			}
		}

		internal static PointF[] HandlePoints(RectangleF r)
		{
			float cx = r.Left + r.Width / 2;
			float cy = r.Top + r.Height / 2;
			return new PointF[]
			{
				new PointF(r.Left, r.Top), new PointF(cx, r.Top), new PointF(r.Right, r.Top),
				new PointF(r.Left, cy), new PointF(r.Right, cy),
				new PointF(r.Left, r.Bottom), new PointF(cx, r.Bottom), new PointF(r.Right, r.Bottom)
			};
		}
	}

	/// <summary>A box with text.</summary>
	public class ShapeNode : DiagramNode
	{
		private MindFusion.Drawing.Brush shadowBrush;
		private float shadowOffsetX = 1;
		private float shadowOffsetY = 1;
		private readonly StringFormat textFormat = new StringFormat();

		public ShapeNode(RectangleF bounds) : base(bounds)
		{
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Center;
		}

		public MindFusion.Drawing.Brush ShadowBrush
		{
			get { return shadowBrush; }
			set { shadowBrush = value; Invalidate(); }
		}

		public float ShadowOffsetX
		{
			get { return shadowOffsetX; }
			set { shadowOffsetX = value; Invalidate(); }
		}

		public float ShadowOffsetY
		{
			get { return shadowOffsetY; }
			set { shadowOffsetY = value; Invalidate(); }
		}

		/// <summary>How the text is placed in the box.</summary>
		public StringFormat TextFormat
		{
			get { return textFormat; }
		}

		internal override void Draw(Graphics g, Viewport v)
		{
			DrawShadow(g, v, shadowBrush, shadowOffsetX, shadowOffsetY);
			RectangleF r = v.ToView(Bounds);
			v.Fill(g, Brush, Color.White, r);
			using (System.Drawing.Pen p = v.CreatePen(Pen, Color.Black))
			{
				g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
			}
			v.DrawText(g, Text, Font, TextBrush, Color.Black, RectangleF.Inflate(r, -2, -1), textFormat);
		}
	}

	/// <summary>The nodes attached to a main node.</summary>
	public class Group
	{
		private readonly DiagramNode mainItem;
		private readonly List<DiagramNode> attached = new List<DiagramNode>();
		private readonly Dictionary<DiagramNode, RectangleF> percents = new Dictionary<DiagramNode, RectangleF>();

		internal Group(DiagramNode mainItem)
		{
			this.mainItem = mainItem;
		}

		public DiagramNode MainItem
		{
			get { return mainItem; }
		}

		public DiagramNodeCollection AttachedNodes
		{
			get { return new DiagramNodeCollection(attached); }
		}

		internal void Attach(DiagramNode node, RectangleF percent)
		{
			if (!attached.Contains(node))
			{
				attached.Add(node);
			}
			percents[node] = percent;
			node.masterGroup = this;
		}

		internal void Detach(DiagramNode node)
		{
			attached.Remove(node);
			percents.Remove(node);
			node.masterGroup = null;
		}

		/// <summary>Moves the attached nodes with the main node, or lays them out in their percent
		/// places when its size changed.</summary>
		internal void MasterChanged(RectangleF old, RectangleF now)
		{
			foreach (DiagramNode n in attached.ToArray())
			{
				if (old.Size == now.Size)
				{
					RectangleF b = n.Bounds;
					b.Offset(now.X - old.X, now.Y - old.Y);
					n.Bounds = b;
				}
				else
				{
					RectangleF p = percents[n];
					n.Bounds = RectangleF.FromLTRB(now.Left + now.Width * p.Left / 100, now.Top + now.Height * p.Top / 100,
						now.Left + now.Width * p.Right / 100, now.Top + now.Height * p.Bottom / 100);
				}
			}
		}
	}
}
