// Stand-in for MindFusion Diagramming's enumerations and small setting classes
// (MindFusion.Diagramming): only the values the add-in names, and the defaults.
using System;
using System.Drawing;

namespace MindFusion.Diagramming
{
	/// <summary>Which handles of a selected node the user may drag.</summary>
	[Flags]
	public enum AdjustmentHandles
	{
		None = 0,
		All = 0x3FF
	}

	/// <summary>What dragging with the mouse over the view does: Modify moves and resizes items;
	/// DrawTables also draws new tables on empty ground.</summary>
	public enum Behavior
	{
		Modify,
		DrawTables
	}

	/// <summary>Whether the diagram grows when items go past its right or bottom edge.</summary>
	public enum AutoResize
	{
		None,
		RightAndDown
	}

	/// <summary>Lines between the cells of a table.</summary>
	public enum CellFrameStyle
	{
		Simple
	}

	/// <summary>How a table column's width is found: set, or from its widest text.</summary>
	public enum ColumnStyle
	{
		FixedWidth,
		AutoWidth
	}

	/// <summary>Which parts of shapes the caller draws itself (the stand-in draws all).</summary>
	public enum CustomDraw
	{
		None
	}

	/// <summary>How a selected item shows it is selected.</summary>
	public enum HandlesStyle
	{
		SquareHandles,
		DashFrame,
		HatchHandles
	}

	/// <summary>How a link runs between its points.</summary>
	public enum LinkShape
	{
		Polyline
	}

	/// <summary>Whether nodes cast shadows.</summary>
	public enum ShadowsStyle
	{
		None,
		OneLevel
	}

	/// <summary>Outline of a table.</summary>
	public enum SimpleShape
	{
		Rectangle
	}

	/// <summary>Whether links end at a table or at its rows.</summary>
	public enum TableConnectionStyle
	{
		Table,
		Rows
	}

	/// <summary>Units the diagram's coordinates are given in.</summary>
	public static class MeasureUnit
	{
		public static GraphicsUnit Millimeter
		{
			get { return GraphicsUnit.Millimeter; }
		}
	}

	/// <summary>The diagram's default font.</summary>
	public class Style
	{
		private string fontFamily;
		private float fontSize;
		private FontStyle fontStyle;

		public string FontFamily
		{
			get { return fontFamily; }
			set { fontFamily = value; }
		}

		/// <summary>Size in points; 0 takes the system's.</summary>
		public float FontSize
		{
			get { return fontSize; }
			set { fontSize = value; }
		}

		public FontStyle FontStyle
		{
			get { return fontStyle; }
			set { fontStyle = value; }
		}

		internal Font CreateFont()
		{
			try
			{
				return new Font(string.IsNullOrEmpty(fontFamily) ? SystemFonts.DefaultFont.FontFamily.Name : fontFamily,
					fontSize > 0 ? fontSize : SystemFonts.DefaultFont.SizeInPoints, fontStyle);
			}
			catch (ArgumentException)
			{
				return SystemFonts.DefaultFont;
			}
		}
	}

	/// <summary>Pens of the selection marks of nodes whose handles are disabled.</summary>
	public class HandlesVisualStyle
	{
		public MindFusion.Drawing.Pen DashPen { get; set; }

		public MindFusion.Drawing.Pen HandlePen { get; set; }
	}
}
