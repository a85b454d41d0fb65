// Stand-in for MindFusion Diagramming's TableNode (MindFusion.Diagramming): a box with a caption
// and rows of cells, whose rows links can end at, and which scrolls its rows when they do not fit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace MindFusion.Diagramming
{
	/// <summary>
	/// Keeps a table's columns and rows of cell text and draws them under a caption, starting at
	/// CurrentScrollRow, with as many rows as the node's height leaves room for after the caption;
	/// a scrollable table with rows that do not fit shows two arrows at the caption's right end,
	/// which ScrollArrowAt tells apart. Links meet the table at mid-caption height, or with the
	/// Rows style at the middle of the given row while that row is in view. Adding, clearing or
	/// scrolling rows reports to the diagram through NodeBoundsChanged, while other settings only
	/// Invalidate.
	/// </summary>
	public class TableNode : DiagramNode
	{
		/// <summary>A cell of the table.</summary>
		public class Cell
		{
			private readonly TableNode table;
			private string text = "";

			internal Cell(TableNode table)
			{
				this.table = table;
			}

			public string Text
			{
				get { return text; }
				set { text = value ?? ""; table.Invalidate(); }
			}
		}

		/// <summary>A column: its width in diagram units and how the width is found.</summary>
		public class Column
		{
			private readonly TableNode table;
			private float width;
			private ColumnStyle columnStyle = ColumnStyle.FixedWidth;

			internal Column(TableNode table, float width)
			{
				this.table = table;
				this.width = width;
			}

			public float Width
			{
				get { return width; }
				set { width = value; table.Invalidate(); }
			}

			public ColumnStyle ColumnStyle
			{
				get { return columnStyle; }
				set { columnStyle = value; table.Invalidate(); }
			}
		}

		/// <summary>A row: its cells, one per column.</summary>
		public class Row
		{
			private readonly TableNode table;
			internal readonly List<Cell> cells = new List<Cell>();

			internal Row(TableNode table)
			{
				this.table = table;
			}

			public float Height
			{
				get { return table.RowHeight; }
			}
		}

		public class ColumnCollection : IEnumerable
		{
			private readonly List<Column> list;

			internal ColumnCollection(List<Column> list)
			{
				this.list = list;
			}

			public Column this[int index]
			{
				get { return list[index]; }
			}

			public int Count
			{
				get { return list.Count; }
			}

			public IEnumerator GetEnumerator()
			{
				return list.GetEnumerator();
			}
		}

		public class RowCollection : IEnumerable
		{
			private readonly TableNode table;
			private readonly List<Row> list;

			internal RowCollection(TableNode table, List<Row> list)
			{
				this.table = table;
				this.list = list;
			}

			public Row this[int index]
			{
				get { return list[index]; }
			}

			public int Count
			{
				get { return list.Count; }
			}

			/// <summary>Takes every row away.</summary>
			public void Clear()
			{
				list.Clear();
				table.ClampScroll();
				table.RowsChanged();
			}

			public IEnumerator GetEnumerator()
			{
				return list.GetEnumerator();
			}
		}

		private readonly List<Column> columns = new List<Column>();
		private readonly List<Row> rows = new List<Row>();
		private readonly ColumnCollection columnCollection;
		private readonly RowCollection rowCollection;
		private string caption = "";
		private MindFusion.Drawing.Brush captionBackBrush;
		private MindFusion.Drawing.Brush captionBrush;
		private CellFrameStyle cellFrameStyle = CellFrameStyle.Simple;
		private TableConnectionStyle connectionStyle = TableConnectionStyle.Table;
		private int currentScrollRow;
		private bool enableStyledText;
		private bool scrollable;
		private SimpleShape shape = SimpleShape.Rectangle;

		public TableNode(RectangleF bounds, int columnCount, int rowCount) : base(bounds)
		{
			columnCollection = new ColumnCollection(columns);
			rowCollection = new RowCollection(this, rows);
			for (int i = 0; i < columnCount; i++)
			{
				columns.Add(new Column(this, columnCount > 0 ? bounds.Width / columnCount : 0));
			}
			for (int i = 0; i < rowCount; i++)
			{
				AddRow();
			}
		}

		public string Caption
		{
			get { return caption; }
			set { caption = value ?? ""; Invalidate(); }
		}

		/// <summary>Fill of the caption bar; unset, the table's own fill.</summary>
		public MindFusion.Drawing.Brush CaptionBackBrush
		{
			get { return captionBackBrush; }
			set { captionBackBrush = value; Invalidate(); }
		}

		/// <summary>Colour of the caption's text.</summary>
		public MindFusion.Drawing.Brush CaptionBrush
		{
			get { return captionBrush; }
			set { captionBrush = value; Invalidate(); }
		}

		public float CaptionHeight
		{
			get { return diagram != null ? diagram.TableCaptionHeight : 5; }
		}

		public float RowHeight
		{
			get { return diagram != null ? diagram.TableRowHeight : 4; }
		}

		public CellFrameStyle CellFrameStyle
		{
			get { return cellFrameStyle; }
			set { cellFrameStyle = value; Invalidate(); }
		}

		/// <summary>Rows: links end at the row given when they are made.</summary>
		public TableConnectionStyle ConnectionStyle
		{
			get { return connectionStyle; }
			set { connectionStyle = value; Invalidate(); }
		}

		/// <summary>The first row shown under the caption.</summary>
		public int CurrentScrollRow
		{
			get { return currentScrollRow; }
			set { currentScrollRow = value; ClampScroll(); RowsChanged(); }
		}

		/// <summary>
		/// This stub only stores the value and never reads it when drawing, so cell and caption
		/// text is drawn as plain text; in MindFusion's TableNode, enabling styled text makes
		/// formatting tags in the text render as formatting.
		/// </summary>
		public bool EnableStyledText
		{
			get { return enableStyledText; }
			set { enableStyledText = value; }
		}

		/// <summary>Shows arrows in the caption to scroll rows that do not fit.</summary>
		public bool Scrollable
		{
			get { return scrollable; }
			set { scrollable = value; Invalidate(); }
		}

		public SimpleShape Shape
		{
			get { return shape; }
			set { shape = value; Invalidate(); }
		}

		public ColumnCollection Columns
		{
			get { return columnCollection; }
		}

		public RowCollection Rows
		{
			get { return rowCollection; }
		}

		public int RowCount
		{
			get { return rows.Count; }
		}

		/// <summary>The cell in column col of row row.</summary>
		public Cell this[int col, int row]
		{
			get { return rows[row].cells[col]; }
		}

		/// <summary>Adds an empty row at the bottom and gives its index.</summary>
		public int AddRow()
		{
			Row r = new Row(this);
			for (int i = 0; i < columns.Count; i++)
			{
				r.cells.Add(new Cell(this));
			}
			rows.Add(r);
			RowsChanged();
			return rows.Count - 1;
		}

		internal void ClampScroll()
		{
			currentScrollRow = Math.Max(0, Math.Min(currentScrollRow, rows.Count - 1));
		}

		internal void RowsChanged()
		{
			if (diagram != null)
			{
				diagram.NodeBoundsChanged(this);
			}
		}

		/// <summary>How many rows fit under the caption.</summary>
		private int RowsInView
		{
			get { return Math.Max(0, (int) Math.Floor((Bounds.Height - CaptionHeight) / RowHeight + 0.001f)); }
		}

		/// <summary>-1 or +1 when p is on the caption's up or down arrow of a scrollable table, else 0.</summary>
		internal int ScrollArrowAt(PointF p)
		{
			if (!scrollable || rows.Count <= RowsInView)
			{
				return 0;
			}
			RectangleF b = Bounds;
			float h = CaptionHeight;
			if (p.Y < b.Top || p.Y > b.Top + h || p.X < b.Right - 2 * h || p.X > b.Right)
			{
				return 0;
			}
			return p.X < b.Right - h ? -1 : 1;
		}

		/// <summary>Width of each column to draw: set widths, the last one taking what is left.</summary>
		private float[] DrawnWidths()
		{
			float[] w = new float[columns.Count];
			float used = 0;
			for (int i = 0; i < w.Length; i++)
			{
				w[i] = Math.Max(0, columns[i].Width);
				used += w[i];
			}
			if (w.Length > 0 && used < Bounds.Width)
			{
				w[w.Length - 1] += Bounds.Width - used;
			}
			return w;
		}

		/// <summary>Sets the AutoWidth columns to their widest text and the table's size to its
		/// columns and rows.</summary>
		internal void FitToContents(Graphics g, float pixelsPerUnit)
		{
			float width = 0;
			for (int c = 0; c < columns.Count; c++)
			{
				if (columns[c].ColumnStyle == ColumnStyle.AutoWidth)
				{
					float w = 0;
					foreach (Row r in rows)
					{
						w = Math.Max(w, g.MeasureString(r.cells[c].Text, Font).Width);
					}
					columns[c].Width = Math.Max(w / pixelsPerUnit + 2, RowHeight);
				}
				width += columns[c].Width;
			}
			float cw = g.MeasureString(Caption, Font).Width / pixelsPerUnit + 2 + (scrollable ? 2 * CaptionHeight : 0);
			RectangleF b = Bounds;
			Bounds = new RectangleF(b.X, b.Y, Math.Max(width, cw), CaptionHeight + rows.Count * RowHeight);
		}

		internal override PointF LinkPoint(int row, PointF toward)
		{
			RectangleF b = Bounds;
			float x = toward.X >= b.Left + b.Width / 2 ? b.Right : b.Left;
			float y = b.Top + CaptionHeight / 2;
			if (connectionStyle == TableConnectionStyle.Rows && row >= currentScrollRow && row < currentScrollRow + RowsInView && row < rows.Count)
			{
				y = b.Top + CaptionHeight + (row - currentScrollRow + 0.5f) * RowHeight;
			}
			return new PointF(x, y);
		}

		internal override void Draw(Graphics g, Viewport v)
		{
			DrawShadow(g, v, null, 1, 1);
			RectangleF r = v.ToView(Bounds);
			float ch = CaptionHeight * v.Scale;
			float rh = RowHeight * v.Scale;
			v.Fill(g, Brush, Color.White, r);
			RectangleF cap = new RectangleF(r.X, r.Y, r.Width, Math.Min(ch, r.Height));
			v.Fill(g, captionBackBrush ?? Brush, Color.LightGray, cap);
			bool arrows = scrollable && rows.Count > RowsInView;
			using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			{
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				RectangleF capText = RectangleF.Inflate(cap, -2, 0);
				if (arrows)
				{
					capText.Width -= 2 * ch;
				}
				v.DrawText(g, caption, Font, captionBrush, Color.Black, capText, sf);
				using (System.Drawing.Pen pen = v.CreatePen(Pen, Color.Black))
				{
					float[] widths = DrawnWidths();
					System.Drawing.Drawing2D.GraphicsState state = g.Save();
					g.SetClip(r, System.Drawing.Drawing2D.CombineMode.Intersect);
					float y = r.Y + ch;
					for (int i = currentScrollRow; i < rows.Count && y < r.Bottom; i++)
					{
						float x = r.X;
						for (int c = 0; c < columns.Count; c++)
						{
							RectangleF cell = new RectangleF(x, y, widths[c] * v.Scale, rh);
							v.DrawText(g, rows[i].cells[c].Text, Font, TextBrush, Color.Black, RectangleF.Inflate(cell, -2, 0), sf);
							if (cellFrameStyle == CellFrameStyle.Simple && c > 0)
							{
								g.DrawLine(pen, x, y, x, y + rh);
							}
							x += cell.Width;
						}
						y += rh;
						if (cellFrameStyle == CellFrameStyle.Simple)
						{
							g.DrawLine(pen, r.X, y, r.Right, y);
						}
					}
					g.Restore(state);
					g.DrawLine(pen, r.X, r.Y + ch, r.Right, r.Y + ch);
					g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
				}
				if (arrows)
				{
					using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(captionBrush != null ? captionBrush.MainColor : Color.Black))
					{
						float s = ch / 4;
						float cx = r.Right - 1.5f * ch;
						float cy = r.Y + ch / 2;
						g.FillPolygon(b, new PointF[] { new PointF(cx - s, cy + s / 2), new PointF(cx + s, cy + s / 2), new PointF(cx, cy - s / 2) });
						cx = r.Right - 0.5f * ch;
						g.FillPolygon(b, new PointF[] { new PointF(cx - s, cy - s / 2), new PointF(cx + s, cy - s / 2), new PointF(cx, cy + s / 2) });
					}
				}
			}
		}
	}
}
