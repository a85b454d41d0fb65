// Stand-in for MindFusion's drawing classes (MindFusion.Drawing: Brush, SolidBrush,
// LinearGradientBrush, PathGradientBrush, Pen): descriptions of fills and lines that the diagram
// turns into GDI+ brushes and pens for the area it paints.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace MindFusion.Drawing
{
	/// <summary>A fill of an area of the diagram.</summary>
	public abstract class Brush
	{
		/// <summary>A GDI+ brush filling the rectangle (in view pixels) with this fill.</summary>
		internal abstract System.Drawing.Brush CreateGdiBrush(RectangleF bounds);

		/// <summary>The colour standing for the fill where one colour is wanted (e.g. text).</summary>
		internal abstract Color MainColor { get; }
	}

	/// <summary>A fill of one colour.</summary>
	public class SolidBrush : Brush
	{
		private readonly Color color;

		public SolidBrush(Color color)
		{
			this.color = color;
		}

		/// <summary>A colour written "#AARRGGBB", "#RRGGBB" or by name.</summary>
		public SolidBrush(string color)
		{
			this.color = ParseColor(color);
		}

		internal static Color ParseColor(string text)
		{
			string s = (text ?? "").Trim();
			if (s.StartsWith("#"))
			{
				uint v = uint.Parse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				if (s.Length == 7)
				{
					v |= 0xFF000000;
				}
				return Color.FromArgb(unchecked((int) v));
			}
			return Color.FromName(s);
		}

		internal override System.Drawing.Brush CreateGdiBrush(RectangleF bounds)
		{
			return new System.Drawing.SolidBrush(color);
		}

		internal override Color MainColor
		{
			get { return color; }
		}
	}

	/// <summary>A fill going from one colour to another along an angle (degrees, 90 downwards),
	/// or through the colours of InterpolationColors.</summary>
	public class LinearGradientBrush : Brush
	{
		private readonly Color color1;
		private readonly Color color2;
		private readonly float angle;
		private ColorBlend blend;

		public LinearGradientBrush(Color color1, Color color2, float angle)
		{
			this.color1 = color1;
			this.color2 = color2;
			this.angle = angle;
		}

		public ColorBlend InterpolationColors
		{
			get { return blend; }
			set { blend = value; }
		}

		internal override System.Drawing.Brush CreateGdiBrush(RectangleF bounds)
		{
			if (bounds.Width < 1 || bounds.Height < 1)
			{
				return new System.Drawing.SolidBrush(color1);
			}
			System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(
				RectangleF.Inflate(bounds, 0.5f, 0.5f), color1, color2, angle);
			if (blend != null)
			{
				b.InterpolationColors = blend;
			}
			return b;
		}

		internal override Color MainColor
		{
			get { return color1; }
		}
	}

	/// <summary>A fill from a colour at the centre to another at the edge.</summary>
	public class PathGradientBrush : Brush
	{
		private readonly Color centerColor;
		private readonly Color surroundColor;

		public PathGradientBrush(Color centerColor, Color surroundColor)
		{
			this.centerColor = centerColor;
			this.surroundColor = surroundColor;
		}

		internal override System.Drawing.Brush CreateGdiBrush(RectangleF bounds)
		{
			if (centerColor == surroundColor || bounds.Width < 1 || bounds.Height < 1)
			{
				return new System.Drawing.SolidBrush(centerColor);
			}
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(bounds);
			System.Drawing.Drawing2D.PathGradientBrush b = new System.Drawing.Drawing2D.PathGradientBrush(path);
			b.CenterColor = centerColor;
			b.SurroundColors = new Color[] { surroundColor };
			return b;
		}

		internal override Color MainColor
		{
			get { return centerColor; }
		}
	}

	/// <summary>A line's colour and width (0: one pixel whatever the zoom).</summary>
	public class Pen
	{
		private readonly Color color;
		private float width;

		public Pen(Color color)
		{
			this.color = color;
		}

		public Color Color
		{
			get { return color; }
		}

		public float Width
		{
			get { return width; }
			set { width = value; }
		}

		internal System.Drawing.Pen CreateGdiPen(float scale)
		{
			return new System.Drawing.Pen(color, Math.Max(1f, width * scale));
		}
	}
}
