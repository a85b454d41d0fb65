// Part of the stand-in for MindFusion Diagramming (MindFusion.Diagramming): how diagram units map
// onto the pixels of a view, at its zoom and scroll position. Views of the WinForms assembly draw
// through it.
using System.Drawing;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("MindFusion.Diagramming.WinForms")]

namespace MindFusion.Diagramming
{
	internal sealed class Viewport
	{
		/// <summary>Pixels per diagram unit, zoom included.</summary>
		public float Scale;

		/// <summary>Zoom as a factor (1 is 100%).</summary>
		public float Zoom;

		/// <summary>Pixel position of the diagram's point (0, 0).</summary>
		public PointF Origin;

		public Viewport(GraphicsUnit unit, float dpi, float zoom, PointF origin)
		{
			Zoom = zoom;
			Scale = PixelsPerUnit(unit, dpi) * zoom;
			Origin = origin;
		}

		public static float PixelsPerUnit(GraphicsUnit unit, float dpi)
		{
			switch (unit)
			{
				case GraphicsUnit.Millimeter:
					return dpi / 25.4f;
				case GraphicsUnit.Inch:
					return dpi;
				case GraphicsUnit.Point:
					return dpi / 72f;
				case GraphicsUnit.Document:
					return dpi / 300f;
				default:
					return 1f;
			}
		}

		public PointF ToView(PointF p)
		{
			return new PointF(Origin.X + p.X * Scale, Origin.Y + p.Y * Scale);
		}

		public RectangleF ToView(RectangleF r)
		{
			return new RectangleF(Origin.X + r.X * Scale, Origin.Y + r.Y * Scale, r.Width * Scale, r.Height * Scale);
		}

		public PointF ToDoc(PointF p)
		{
			return new PointF((p.X - Origin.X) / Scale, (p.Y - Origin.Y) / Scale);
		}

		public RectangleF ToDoc(RectangleF r)
		{
			return new RectangleF((r.X - Origin.X) / Scale, (r.Y - Origin.Y) / Scale, r.Width / Scale, r.Height / Scale);
		}

		/// <summary>The font at this zoom.</summary>
		public Font ScaleFont(Font f)
		{
			return new Font(f.FontFamily, System.Math.Max(1f, f.SizeInPoints * Zoom), f.Style, GraphicsUnit.Point);
		}

		/// <summary>Draws text in a view rectangle with a diagram brush's colour.</summary>
		public void DrawText(Graphics g, string text, Font font, MindFusion.Drawing.Brush brush, Color fallback, RectangleF rect, StringFormat format)
		{
			if (string.IsNullOrEmpty(text) || rect.Width < 1 || rect.Height < 1)
			{
				return;
			}
			using (Font f = ScaleFont(font))
			using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(brush != null ? brush.MainColor : fallback))
			{
				g.DrawString(text, f, b, rect, format);
			}
		}

		public void Fill(Graphics g, MindFusion.Drawing.Brush brush, Color fallback, RectangleF rect)
		{
			if (brush == null)
			{
				using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(fallback))
				{
					g.FillRectangle(b, rect);
				}
				return;
			}
			using (System.Drawing.Brush b = brush.CreateGdiBrush(rect))
			{
				g.FillRectangle(b, rect);
			}
		}

		public System.Drawing.Pen CreatePen(MindFusion.Drawing.Pen pen, Color fallback)
		{
			return pen != null ? pen.CreateGdiPen(Scale) : new System.Drawing.Pen(fallback);
		}
	}
}
