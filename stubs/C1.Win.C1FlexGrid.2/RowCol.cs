// Stand-in for ComponentOne FlexGrid's RowCol, Row, Column, Node and GridTree
// (C1.Win.C1FlexGrid): the rows and columns of the grid and the outline over its rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>What rows and columns share: visibility, editing, merging and a style.</summary>
	public abstract class RowCol
	{
		internal C1FlexGridBase grid;
		private bool visible = true;
		private bool allowEditing = true;
		private bool allowMerging;
		private CellStyle style;

		internal RowCol(C1FlexGridBase grid)
		{
			this.grid = grid;
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		public bool AllowEditing
		{
			get { return allowEditing; }
			set { allowEditing = value; }
		}

		public bool AllowMerging
		{
			get { return allowMerging; }
			set { allowMerging = value; Changed(); }
		}

		public CellStyle Style
		{
			get { return style; }
			set { style = value; Changed(); }
		}

		/// <summary>Place in the grid, or -1 once removed from it.</summary>
		public abstract int Index { get; }

		internal void Changed()
		{
			if (grid != null)
			{
				grid.LayoutChanged();
			}
		}
	}

	/// <summary>A grid row. Cells of rows that show no bound record keep their values here.</summary>
	public class Row : RowCol
	{
		internal readonly Dictionary<Column, object> values = new Dictionary<Column, object>();
		internal readonly Dictionary<Column, CellStyle> cellStyles = new Dictionary<Column, CellStyle>();
		internal readonly Dictionary<Column, Image> images = new Dictionary<Column, Image>();
		private int height = -1;
		private Node node;

		internal Row(C1FlexGridBase grid) : base(grid)
		{
		}

		public override int Index
		{
			get { return grid == null ? -1 : grid.Rows.IndexOf(this); }
		}

		/// <summary>Height in pixels; -1 takes the grid's default.</summary>
		public int Height
		{
			get { return height; }
			set { height = value; Changed(); }
		}

		/// <summary>Distance of the row's top from the top of the first row, scrolling left out.</summary>
		public int Top
		{
			get { return grid.RowTop(Index); }
		}

		/// <summary>Whether the row heads an outline section that can collapse the rows below.</summary>
		public bool IsNode
		{
			get { return node != null; }
			set
			{
				if (value && node == null)
				{
					node = new Node(this);
				}
				else if (!value)
				{
					node = null;
				}
				Changed();
			}
		}

		/// <summary>The row's outline node, or null for a row that is none.</summary>
		public Node Node
		{
			get { return node; }
		}

		/// <summary>The value of this row's cell in column col.</summary>
		public object this[int col]
		{
			get { return grid[Index, col]; }
			set { grid[Index, col] = value; }
		}
	}

	/// <summary>A row's place in the outline: Collapsed hides the rows up to the next node of the
	/// same or a higher level.</summary>
	public class Node
	{
		private readonly Row row;
		private bool collapsed;

		internal Node(Row row)
		{
			this.row = row;
		}

		public Row Row
		{
			get { return row; }
		}

		public int Level
		{
			get { return 0; }
		}

		public bool Collapsed
		{
			get { return collapsed; }
			set { collapsed = value; row.Changed(); }
		}
	}

	/// <summary>A grid column: bound to a field of the data source, or holding values in its rows.</summary>
	public class Column : RowCol
	{
		internal PropertyDescriptor prop;
		private string name = "";
		private string caption;
		private int width = -1;
		private string format;
		private IDictionary dataMap;
		private Control editor;
		internal readonly CellStyle own = new CellStyle(null, "");

		internal Column(C1FlexGridBase grid) : base(grid)
		{
		}

		public override int Index
		{
			get { return grid == null ? -1 : grid.Cols.IndexOf(this); }
		}

		/// <summary>The bound field's name ("" for an unbound column).</summary>
		public string Name
		{
			get { return name; }
			internal set { name = value ?? ""; }
		}

		/// <summary>Header text, shown in the first fixed row; it starts as the field name.</summary>
		public string Caption
		{
			get { return caption ?? name; }
			set { caption = value; Changed(); }
		}

		/// <summary>Type of the bound field, or null for an unbound column.</summary>
		public Type DataType
		{
			get { return prop == null ? null : prop.PropertyType; }
		}

		/// <summary>Width in pixels; -1 takes the grid's default.</summary>
		public int Width
		{
			get { return width; }
			set { width = value; Changed(); }
		}

		/// <summary>Distance of the column's left edge from that of the first column, scrolling
		/// left out.</summary>
		public int Left
		{
			get { return grid.ColLeft(Index); }
		}

		/// <summary>Format string the values are shown with (e.g. "yyyy-MM-dd").</summary>
		public string Format
		{
			get { return format; }
			set { format = value; Changed(); }
		}

		/// <summary>Values to shown text: cells show the text for their value and edit with a list
		/// of the texts.</summary>
		public IDictionary DataMap
		{
			get { return dataMap; }
			set { dataMap = value; Changed(); }
		}

		/// <summary>A control of the caller's that edits this column's cells instead of the
		/// grid's own editor.</summary>
		public Control Editor
		{
			get { return editor; }
			set { editor = value; }
		}

		public string ComboList
		{
			get { return own.comboList ?? (Style != null ? Style.ComboList : ""); }
			set { own.comboList = value; Changed(); }
		}

		public TextAlignEnum TextAlign
		{
			get { return own.textAlign ?? (Style != null ? Style.TextAlign : grid.Styles.Normal.TextAlign); }
			set { own.textAlign = value; Changed(); }
		}

		/// <summary>Moves the column to position index; its cells go with it.</summary>
		public void Move(int index)
		{
			grid.Cols.MoveTo(this, index);
		}
	}

	/// <summary>The outline's settings: which column shows the node buttons, and its lines.</summary>
	public class GridTree
	{
		private readonly C1FlexGridBase grid;
		private int column = -1;
		private Color lineColor = SystemColors.ControlDark;
		private DashStyle lineStyle = DashStyle.Dot;

		internal GridTree(C1FlexGridBase grid)
		{
			this.grid = grid;
		}

		/// <summary>Index of the column that shows the outline; -1 shows none.</summary>
		public int Column
		{
			get { return column; }
			set { column = value; grid.Invalidate(); }
		}

		public Color LineColor
		{
			get { return lineColor; }
			set { lineColor = value; grid.Invalidate(); }
		}

		public DashStyle LineStyle
		{
			get { return lineStyle; }
			set { lineStyle = value; grid.Invalidate(); }
		}
	}
}
