// Stand-in for MindFusion Diagramming's DiagramLink, Shape, ArrowHeads and PointCollection
// (MindFusion.Diagramming): lines from a node to a node (or a table's row) through control points,
// with shapes drawn at their ends and along them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MindFusion.Diagramming
{
	/// <summary>A shape drawn at the end, start or middle of a link, pointing along it.</summary>
	public sealed class Shape
	{
		private static readonly Dictionary<string, Shape> known = new Dictionary<string, Shape>(StringComparer.OrdinalIgnoreCase);
		private readonly string id;

		private Shape(string id)
		{
			this.id = id;
		}

		public string Id
		{
			get { return id; }
		}

		/// <summary>The shape of that name: None, Arrow, Circle or Rhombus; null for others.</summary>
		public static Shape FromId(string id)
		{
			lock (known)
			{
				if (known.Count == 0)
				{
					foreach (string s in new string[] { "None", "Arrow", "Circle", "Rhombus" })
					{
						known.Add(s, new Shape(s));
					}
				}
				Shape shape;
				known.TryGetValue(id ?? "", out shape);
				return shape;
			}
		}

		/// <summary>Draws the shape with its tip at tip, pointing away from from; size in pixels.</summary>
		internal void Draw(Graphics g, PointF tip, PointF from, float size, System.Drawing.Pen pen, System.Drawing.Brush fill)
		{
			if (id == "None" || size <= 0)
			{
				return;
			}
			float dx = tip.X - from.X;
			float dy = tip.Y - from.Y;
			float len = (float) Math.Sqrt(dx * dx + dy * dy);
			if (len < 0.001f)
			{
				dx = 1;
				dy = 0;
				len = 1;
			}
			dx /= len;
			dy /= len;
			PointF P(float along, float across)
			{
				return new PointF(tip.X - dx * along - dy * across, tip.Y - dy * along + dx * across);
			}
			switch (id)
			{
				case "Arrow":
					{
						PointF[] pts = { tip, P(size, size / 2), P(size, -size / 2) };
						g.FillPolygon(fill, pts);
						g.DrawPolygon(pen, pts);
						break;
					}
				case "Rhombus":
					{
						PointF[] pts = { tip, P(size / 2, size / 3), P(size, 0), P(size / 2, -size / 3) };
						g.FillPolygon(fill, pts);
						g.DrawPolygon(pen, pts);
						break;
					}
				case "Circle":
					{
						PointF c = P(size / 2, 0);
						g.FillEllipse(fill, c.X - size / 2, c.Y - size / 2, size, size);
						g.DrawEllipse(pen, c.X - size / 2, c.Y - size / 2, size, size);
						break;
					}
			}
		}
	}

	/// <summary>The shapes links use at their ends.</summary>
	public static class ArrowHeads
	{
		public static Shape None
		{
			get { return Shape.FromId("None"); }
		}

		public static Shape Arrow
		{
			get { return Shape.FromId("Arrow"); }
		}

		public static Shape Circle
		{
			get { return Shape.FromId("Circle"); }
		}
	}

	/// <summary>The points a link runs through, from its origin to its destination.</summary>
	public class PointCollection : IEnumerable
	{
		private readonly DiagramLink link;
		internal readonly List<PointF> list = new List<PointF>();

		internal PointCollection(DiagramLink link)
		{
			this.link = link;
		}

		public int Count
		{
			get { return list.Count; }
		}

		public PointF this[int index]
		{
			get { return list[index]; }
			set { list[index] = value; link.Invalidate(); }
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	/// <summary>A line from an origin node to a destination node (or a row of a table).</summary>
	public class DiagramLink : DiagramItem
	{
		private readonly DiagramNode origin;
		private readonly DiagramNode destination;
		private readonly int destinationRow;
		private readonly PointCollection controlPoints;
		private int segmentCount = 1;
		private Shape baseShape = ArrowHeads.None;
		private Shape headShape = ArrowHeads.Arrow;
		private Shape intermediateShape = ArrowHeads.None;
		private float baseShapeSize = 5;
		private float headShapeSize = 5;
		private float intermediateShapeSize = 5;
		private MindFusion.Drawing.Pen headPen;
		private LinkShape shape = LinkShape.Polyline;

		public DiagramLink(DiagramNode origin, DiagramNode destination, int destinationRow)
		{
			this.origin = origin;
			this.destination = destination;
			this.destinationRow = destinationRow;
			controlPoints = new PointCollection(this);
			Route();
		}

		public DiagramNode Origin
		{
			get { return origin; }
		}

		public DiagramNode Destination
		{
			get { return destination; }
		}

		/// <summary>The row of a destination table the link ends at (-1: the table).</summary>
		public int DestinationIndex
		{
			get { return destinationRow; }
		}

		public PointCollection ControlPoints
		{
			get { return controlPoints; }
		}

		/// <summary>Number of straight pieces; setting it lays the points out again evenly.</summary>
		public int SegmentCount
		{
			get { return segmentCount; }
			set { segmentCount = Math.Max(1, value); Route(); Invalidate(); }
		}

		public Shape BaseShape
		{
			get { return baseShape; }
			set { baseShape = value; Invalidate(); }
		}

		public float BaseShapeSize
		{
			get { return baseShapeSize; }
			set { baseShapeSize = value; Invalidate(); }
		}

		public Shape HeadShape
		{
			get { return headShape; }
			set { headShape = value; Invalidate(); }
		}

		public float HeadShapeSize
		{
			get { return headShapeSize; }
			set { headShapeSize = value; Invalidate(); }
		}

		public Shape IntermediateShape
		{
			get { return intermediateShape; }
			set { intermediateShape = value; Invalidate(); }
		}

		public float IntermediateShapeSize
		{
			get { return intermediateShapeSize; }
			set { intermediateShapeSize = value; Invalidate(); }
		}

		/// <summary>Pen of the end shapes; unset, the link's pen.</summary>
		public MindFusion.Drawing.Pen HeadPen
		{
			get { return headPen; }
			set { headPen = value; Invalidate(); }
		}

		public LinkShape Shape
		{
			get { return shape; }
			set { shape = value; Invalidate(); }
		}

		/// <summary>Takes the control points as they now are for the link's course.</summary>
		public void UpdateFromPoints()
		{
			Invalidate();
		}

		internal void SetDefaults(Diagram d)
		{
			headShape = d.LinkHeadShape ?? ArrowHeads.Arrow;
			headShapeSize = d.LinkHeadShapeSize;
			baseShapeSize = d.LinkBaseShapeSize;
		}

		/// <summary>Lays the points out evenly between the ends' link points.</summary>
		internal void Route()
		{
			RectangleF ob = origin.Bounds;
			RectangleF db = destination.Bounds;
			PointF dc = new PointF(db.Left + db.Width / 2, db.Top + db.Height / 2);
			PointF a = origin.LinkPoint(-1, dc);
			PointF b = destination.LinkPoint(destinationRow, a);
			a = origin.LinkPoint(-1, b);
			controlPoints.list.Clear();
			for (int i = 0; i <= segmentCount; i++)
			{
				float t = (float) i / segmentCount;
				controlPoints.list.Add(new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t));
			}
		}

		internal override bool HitTest(PointF p)
		{
			if (!Visible)
			{
				return false;
			}
			float tolerance = 1.5f;
			for (int i = 1; i < controlPoints.Count; i++)
			{
				if (Distance(p, controlPoints[i - 1], controlPoints[i]) <= tolerance)
				{
					return true;
				}
			}
			return false;
		}

		private static float Distance(PointF p, PointF a, PointF b)
		{
			float dx = b.X - a.X;
			float dy = b.Y - a.Y;
			float l2 = dx * dx + dy * dy;
			float t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l2));
			float x = a.X + t * dx - p.X;
			float y = a.Y + t * dy - p.Y;
			return (float) Math.Sqrt(x * x + y * y);
		}

		internal override void Draw(Graphics g, Viewport v)
		{
			if (controlPoints.Count < 2)
			{
				return;
			}
			PointF[] pts = new PointF[controlPoints.Count];
			for (int i = 0; i < pts.Length; i++)
			{
				pts[i] = v.ToView(controlPoints[i]);
			}
			using (System.Drawing.Pen pen = v.CreatePen(Pen, Color.Black))
			using (System.Drawing.Pen hp = v.CreatePen(headPen ?? Pen, Color.Black))
			using (System.Drawing.SolidBrush fill = new System.Drawing.SolidBrush(Brush != null ? Brush.MainColor : Color.White))
			{
				g.DrawLines(pen, pts);
				int n = pts.Length;
				if (headShape != null)
				{
					headShape.Draw(g, pts[n - 1], pts[n - 2], headShapeSize * v.Scale, hp, fill);
				}
				if (baseShape != null)
				{
					baseShape.Draw(g, pts[0], pts[1], baseShapeSize * v.Scale, hp, fill);
				}
				if (intermediateShape != null)
				{
					for (int i = 1; i < n; i++)
					{
						PointF m = new PointF((pts[i - 1].X + pts[i].X) / 2, (pts[i - 1].Y + pts[i].Y) / 2);
						PointF c = new PointF(m.X + (pts[i].X - pts[i - 1].X) * 0.01f, m.Y + (pts[i].Y - pts[i - 1].Y) * 0.01f);
						intermediateShape.Draw(g, c, pts[i - 1], intermediateShapeSize * v.Scale, hp, fill);
					}
				}
			}
		}

		internal override void DrawSelection(Graphics g, Viewport v)
		{
			using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(Color.White))
			using (System.Drawing.Pen p = new System.Drawing.Pen(Color.Black))
			{
				foreach (PointF cp in controlPoints.list)
				{
					PointF h = v.ToView(cp);
					g.FillRectangle(b, h.X - 3, h.Y - 3, 6, 6);
					g.DrawRectangle(p, h.X - 3, h.Y - 3, 6, 6);
				}
			}
		}
	}
}
