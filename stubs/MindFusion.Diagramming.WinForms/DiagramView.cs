// Stand-in for MindFusion Diagramming's DiagramView (MindFusion.Diagramming.WinForms): the control
// showing a Diagram at a zoom factor, scrolled over its bounds, hosting the controls of its
// ControlNodes, and letting the user select, move and resize items, scroll tables, draw tables
// (Behavior.DrawTables) and delete the selection, raising the diagram's events for it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MindFusion.Diagramming.WinForms
{
	public class DiagramView : ScrollableControl
	{
		private Diagram diagram;
		private Behavior behavior = Behavior.Modify;
		private Type defaultControlType = typeof(Button);
		private Font inplaceEditFont;
		private float zoomFactor = 100;
		private float dpi = 96;
		private readonly List<ControlNode> hosted = new List<ControlNode>();
		private readonly ToolTip toolTip = new ToolTip();
		private string shownTip = "";

		private DiagramNode dragNode;
		private bool dragResize;
		private bool dragged;
		private PointF dragStart;
		private RectangleF dragBounds;
		private bool drawingTable;
		private PointF drawStart;
		private PointF drawEnd;

		public DiagramView()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			AutoScroll = true;
			Diagram = new Diagram();
		}

		/// <summary>The diagram shown.</summary>
		public Diagram Diagram
		{
			get { return diagram; }
			set
			{
				if (diagram != null)
				{
					diagram.Changed -= OnDiagramChanged;
				}
				diagram = value ?? new Diagram();
				diagram.Changed += OnDiagramChanged;
				OnDiagramChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>What dragging the mouse does.</summary>
		public Behavior Behavior
		{
			get { return behavior; }
			set { behavior = value; }
		}

		/// <summary>Type of the controls new ControlNodes host.</summary>
		public Type DefaultControlType
		{
			get { return defaultControlType; }
			set { defaultControlType = value; }
		}

		/// <summary>Font of the view's text editors.</summary>
		public Font InplaceEditFont
		{
			get { return inplaceEditFont ?? Font; }
			set { inplaceEditFont = value; }
		}

		/// <summary>Zoom in percent (100: diagram units at their real size).</summary>
		public float ZoomFactor
		{
			get { return zoomFactor; }
			set
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				zoomFactor = value;
				OnDiagramChanged(this, EventArgs.Empty);
			}
		}

		private Viewport View
		{
			get
			{
				Viewport v = new Viewport(diagram.MeasureUnit, dpi, zoomFactor / 100f, PointF.Empty);
				RectangleF b = diagram.Bounds;
				v.Origin = new PointF(AutoScrollPosition.X - b.X * v.Scale, AutoScrollPosition.Y - b.Y * v.Scale);
				return v;
			}
		}

		/// <summary>The diagram point under a point of the client area.</summary>
		public PointF ClientToDoc(Point point)
		{
			return View.ToDoc(point);
		}

		/// <summary>The diagram rectangle under a rectangle of the client area.</summary>
		public RectangleF ClientToDoc(Rectangle rect)
		{
			return View.ToDoc(rect);
		}

		/// <summary>Scrolls so that the diagram point (x, y) is at the top left.</summary>
		public void ScrollTo(float x, float y)
		{
			Viewport v = View;
			RectangleF b = diagram.Bounds;
			AutoScrollPosition = new Point((int) Math.Round((x - b.X) * v.Scale), (int) Math.Round((y - b.Y) * v.Scale));
			Scrolled();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			using (Graphics g = CreateGraphics())
			{
				dpi = g.DpiX;
			}
			OnDiagramChanged(this, EventArgs.Empty);
		}

		private void OnDiagramChanged(object sender, EventArgs e)
		{
			Viewport v = new Viewport(diagram.MeasureUnit, dpi, zoomFactor / 100f, PointF.Empty);
			Size want = new Size((int) Math.Ceiling(diagram.Bounds.Width * v.Scale), (int) Math.Ceiling(diagram.Bounds.Height * v.Scale));
			if (AutoScrollMinSize != want)
			{
				AutoScrollMinSize = want;
			}
			SyncControls();
			Invalidate();
		}

		/// <summary>Lays each ControlNode's control over its node, and takes away those of nodes
		/// no longer in the diagram.</summary>
		private void SyncControls()
		{
			Viewport v = View;
			foreach (ControlNode cn in hosted.ToArray())
			{
				if (cn.diagram != diagram)
				{
					hosted.Remove(cn);
					Controls.Remove(cn.Control);
				}
			}
			foreach (DiagramNode n in diagram.nodeList)
			{
				ControlNode cn = n as ControlNode;
				if (cn == null)
				{
					continue;
				}
				if (!hosted.Contains(cn))
				{
					hosted.Add(cn);
				}
				if (cn.Control.Parent != this)
				{
					Controls.Add(cn.Control);
				}
				Rectangle r = Rectangle.Round(v.ToView(cn.Bounds));
				if (cn.Control.Bounds != r)
				{
					cn.Control.Bounds = r;
				}
				if (cn.Control.Visible != cn.Visible)
				{
					cn.Control.Visible = cn.Visible;
				}
			}
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			Scrolled();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Scrolled();
		}

		private void Scrolled()
		{
			SyncControls();
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Viewport v = View;
			g.Clear(SystemColors.AppWorkspace);
			RectangleF area = v.ToView(diagram.Bounds);
			v.Fill(g, diagram.BackBrush, Color.White, area);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			foreach (DiagramNode n in diagram.nodeList)
			{
				if (n.Visible)
				{
					n.Draw(g, v);
				}
			}
			foreach (DiagramLink l in diagram.linkList)
			{
				if (l.Visible)
				{
					l.Draw(g, v);
				}
			}
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			foreach (DiagramNode n in diagram.nodeList)
			{
				if (n.Visible && n.Selected)
				{
					n.DrawSelection(g, v);
				}
			}
			foreach (DiagramLink l in diagram.linkList)
			{
				if (l.Visible && l.Selected)
				{
					l.DrawSelection(g, v);
				}
			}
			if (drawingTable)
			{
				using (Pen p = new Pen(Color.Black))
				{
					p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					RectangleF r = v.ToView(Normalized(drawStart, drawEnd));
					g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
				}
			}
			base.OnPaint(e);
		}

		private static RectangleF Normalized(PointF a, PointF b)
		{
			return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
		}

		// ---------------------------------------------------------------- user

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			Viewport v = View;
			PointF p = v.ToDoc(e.Location);
			bool add = (ModifierKeys & Keys.Control) != 0;
			// A pressed link is only selected and reported through LinkClicked. Its control points
			// cannot be dragged in this stub, unlike the library, where the user can reshape a
			// selected link.
			DiagramLink link = diagram.GetLinkAt(p);
			DiagramNode node = link == null ? diagram.GetNodeAt(p) : null;
			TableNode table = node as TableNode;
			if (table != null && table.ScrollArrowAt(p) != 0)
			{
				table.CurrentScrollRow += table.ScrollArrowAt(p);
				return;
			}
			if (link != null)
			{
				if (!add)
				{
					diagram.ClearSelection();
				}
				link.Selected = true;
				diagram.RaiseLinkClicked(link, p);
				return;
			}
			if (node != null)
			{
				if (!add && !node.Selected)
				{
					diagram.ClearSelection();
				}
				node.Selected = true;
				dragNode = node;
				dragStart = p;
				dragBounds = node.Bounds;
				dragged = false;
				RectangleF b = v.ToView(node.Bounds);
				// Resizing starts only within 4 pixels of the bottom-right corner, and only None
				// among the EnabledHandles values is checked. The library resizes from any handle
				// the node enables.
				dragResize = node.EnabledHandles != AdjustmentHandles.None
					&& Math.Abs(e.X - b.Right) <= 4 && Math.Abs(e.Y - b.Bottom) <= 4;
				return;
			}
			diagram.ClearSelection();
			// Only DrawTables makes a drag over empty space draw anything in this stub. In the
			// library, other behaviors such as DrawShapes or DrawLinks draw their own kinds of
			// items; here they only clear the selection.
			if (behavior == Behavior.DrawTables)
			{
				drawingTable = true;
				drawStart = drawEnd = p;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			PointF p = ClientToDoc(e.Location);
			if (dragNode != null && e.Button == MouseButtons.Left)
			{
				float dx = p.X - dragStart.X;
				float dy = p.Y - dragStart.Y;
				if (!dragged && Math.Abs(dx * View.Scale) < 3 && Math.Abs(dy * View.Scale) < 3)
				{
					return;
				}
				dragged = true;
				if (dragResize)
				{
					dragNode.Bounds = new RectangleF(dragBounds.X, dragBounds.Y, Math.Max(2, dragBounds.Width + dx), Math.Max(2, dragBounds.Height + dy));
				}
				else
				{
					dragNode.Move(dragBounds.X + dx, dragBounds.Y + dy);
				}
				return;
			}
			if (drawingTable)
			{
				drawEnd = p;
				Invalidate();
				return;
			}
			DiagramNode hover = diagram.GetNodeAt(p);
			string tip = hover != null ? hover.ToolTip : "";
			if (tip != shownTip)
			{
				shownTip = tip;
				toolTip.SetToolTip(this, tip);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			PointF p = ClientToDoc(e.Location);
			if (dragNode != null)
			{
				DiagramNode node = dragNode;
				dragNode = null;
				if (dragged)
				{
					diagram.RaiseNodeModified(node, p);
				}
				else
				{
					diagram.RaiseNodeClicked(node, p);
				}
				return;
			}
			if (drawingTable)
			{
				drawingTable = false;
				RectangleF r = Normalized(drawStart, p);
				Invalidate();
				if (r.Width * View.Scale >= 8 && r.Height * View.Scale >= 8)
				{
					TableNode t = diagram.Factory.CreateTableNode(r.X, r.Y, r.Width, r.Height);
					diagram.RaiseNodeCreated(t, p);
					if (diagram.SelectAfterCreate)
					{
						t.Selected = true;
					}
				}
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			PointF p = ClientToDoc(e.Location);
			DiagramNode node = diagram.GetNodeAt(p);
			if (node != null)
			{
				diagram.RaiseNodeDoubleClicked(node, p);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled && e.KeyCode == Keys.Delete)
			{
				diagram.DeleteSelection();
				e.Handled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
